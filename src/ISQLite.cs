/*
 * Declares a single service contract that mixes SQLite connection access, read queries for content
 * lists, countries and cities, user and login-info record changes, and toast or app-closing
 * actions.
 */
using DailyHoroscopeMobile.Models;
using SQLite;
using System.Collections.Generic;

namespace DailyHoroscopeMobile
{
    public interface ISQLite
    {
        SQLiteConnection GetConnectionWithCreateDatabase();
        void ToastMessage(string message);
        List<DataModel> Rashifal();
        List<DataModel> Finance();
        List<DataModel> GetTravel();
        List<Country> GetCountries();
        /// <summary>
        /// Cities are fetched by an integer id, which is presumably the owning country's id.
        /// </summary>
        List<City> GetCities(int id);
        GetDirection GetCityByName(string str);
        List<DailyHoroscopeModel> GetUser();
        List<Country> GetCountryList(string str);
        List<City> GetCityList(int id);
        List<City> FindDirection(string str);
        City GetDirectionById(int Id);
        string GetCountryName(int id);

        /// <summary>
        /// Insert and update report success as a bool, while delete and both login-info writes
        /// return an int instead.
        /// </summary>
        bool InsertUser(DailyHoroscopeModel userData);
        bool UpdateUser(DailyHoroscopeModel userData);
        int DeleteUser(int id);
        int InsertUserLoginInfo();
        int UpdateUserLoginInfo();
        LoginModel GetUserLoginInfo();
        void CloseAppWithToast();
    }
}
