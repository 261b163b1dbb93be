/*
 * Implements ISQLite over one SQLite file. GetConnectionWithCreateDatabase opens the file and
 * makes sure the tables exist. When the readings table is newly created, it also loads the
 * embedded seed JSON into the readings, country and city tables. Every query method uses the
 * connection field that this call sets, so it must run first. Readings are filtered by type and
 * sorted by house. Cities are matched to a country by the country's name. The single login row is
 * written from Global.LoginModel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Widget;
using DailyHoroscopeMobile.Models;
using Newtonsoft.Json;
using SQLite;
using Xamarin.Forms;

[assembly: Dependency(typeof(DailyHoroscopeMobile.DataBase.SQLiteDb))]
namespace DailyHoroscopeMobile.DataBase
{
    /// <summary>
    /// The local store: a SQLite file in the user's local application data. The readings,
    /// countries and cities come from SeedData.json when their tables are first made.
    /// </summary>
    public class SQLiteDb : ISQLite
    {
        /// <summary>
        /// Matches the top-level keys of the seed JSON, which Newtonsoft maps without regard to
        /// case.
        /// </summary>
        class SeedData
        {
            public List<DataModel> Predictions { get; set; }
            public List<Country> Countries { get; set; }
            public List<City> Cities { get; set; }
        }

        /// <summary>
        /// Stays null until GetConnectionWithCreateDatabase runs.
        /// </summary>
        SQLiteConnection connection;

        public SQLiteConnection GetConnectionWithCreateDatabase()
        {
            // The Create option makes the folder if it does not exist yet.
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            connection = new SQLiteConnection(Path.Combine(folder, "DailyHoroscope.db3"));
            // For a table that already exists, CreateTable keeps its rows.
            connection.CreateTable<DailyHoroscopeModel>();
            connection.CreateTable<LoginModel>();
            // Seeding depends only on the DataModel table being new, so an existing database is
            // never seeded again. Country and City are created only on this path.
            if (connection.CreateTable<DataModel>() == CreateTableResult.Created)
            {
                SeedData seed;
                using (var reader = new StreamReader(typeof(SQLiteDb).Assembly.GetManifestResourceStream("DailyHoroscopeMobile.DataBase.SeedData.json")))
                    seed = JsonConvert.DeserializeObject<SeedData>(reader.ReadToEnd());
                // All three inserts commit together or not at all.
                connection.RunInTransaction(() =>
                {
                    connection.CreateTable<Country>();
                    connection.CreateTable<City>();
                    // Passing false skips a transaction per call, because the outer transaction
                    // already covers these inserts.
                    connection.InsertAll(seed.Predictions, false);
                    connection.InsertAll(seed.Countries, false);
                    connection.InsertAll(seed.Cities, false);
                });
            }
            return connection;
        }

        public void ToastMessage(string message)
        {
            Toast.MakeText(message, ToastLength.Short).Show();
        }

        List<DataModel> Readings(string type)
        {
            // Gives the readings of one type in house order.
            return connection.Table<DataModel>().Where(reading => reading.Type == type).OrderBy(reading => reading.House).ToList();
        }

        public List<DataModel> Rashifal() => Readings("Horoscope");

        public List<DataModel> Finance() => Readings("Finance");

        public List<DataModel> GetTravel() => Readings("Travel");

        public List<Country> GetCountries()
        {
            return connection.Table<Country>().OrderBy(country => country.Name).ToList();
        }

        public List<City> GetCities(int id)
        {
            // City.CountryId stores the country's name, so the id is turned into a name first. An
            // unknown id gives a null name.
            string country = GetCountryName(id);
            return connection.Table<City>().Where(city => city.CountryId == country).OrderBy(city => city.Name).ToList();
        }

        public GetDirection GetCityByName(string str)
        {
            City city = connection.Table<City>().FirstOrDefault(c => c.Name == str);
            // Returns null when no city has exactly this name.
            return city == null ? null : new GetDirection { Latitude = city.Latitude, Longitude = city.Longitude };
        }

        public List<DailyHoroscopeModel> GetUser()
        {
            return connection.Table<DailyHoroscopeModel>().ToList();
        }

        public List<Country> GetCountryList(string str)
        {
            return connection.Table<Country>().Where(country => country.Name.StartsWith(str, StringComparison.OrdinalIgnoreCase)).OrderBy(country => country.Name).ToList();
        }

        public List<City> GetCityList(int id) => GetCities(id);

        /// <summary>The cities whose name starts with the text, in any case.</summary>
        public List<City> FindDirection(string str)
        {
            return connection.Table<City>().Where(city => city.Name.StartsWith(str, StringComparison.OrdinalIgnoreCase)).OrderBy(city => city.Name).ToList();
        }

        public City GetDirectionById(int Id)
        {
            return connection.Find<City>(Id);
        }

        public string GetCountryName(int id)
        {
            return connection.Find<Country>(id)?.Name;
        }

        public bool InsertUser(DailyHoroscopeModel userData)
        {
            // Returns true only when exactly one row was written. The insert also fills the
            // AutoIncrement Id on userData.
            return connection.Insert(userData) == 1;
        }

        public bool UpdateUser(DailyHoroscopeModel userData)
        {
            // Returns false when no row has userData's Id.
            return connection.Update(userData) == 1;
        }

        public int DeleteUser(int id)
        {
            // Returns the number of rows removed, which is 0 for an unknown id.
            return connection.Delete<DailyHoroscopeModel>(id);
        }

        public int InsertUserLoginInfo()
        {
            // Global.LoginModel must be set before this call. Its fixed Id of 1 means a second
            // insert fails on the primary key, so later changes go through UpdateUserLoginInfo.
            return connection.Insert(Global.LoginModel);
        }

        public int UpdateUserLoginInfo()
        {
            return connection.Update(Global.LoginModel);
        }

        public LoginModel GetUserLoginInfo()
        {
            // Returns null while the table is empty.
            return connection.Table<LoginModel>().FirstOrDefault();
        }

        public void CloseAppWithToast()
        {
            ToastMessage("Thank you for using Daily Vedic Horoscope");
            // The toast is raised before the app quits.
            Application.Current.Quit();
        }
    }
}
