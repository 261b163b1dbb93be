// The phone stand-in's start: `dotnet run --project stubs/Host [-- PageName [arguments]]`, then one
// command a line: tap NAME-OR-TEXT, type NAME TEXT, date NAME yyyy-MM-dd, tab TITLE, menu, back, quit.
using System;

namespace Host
{
    static class Program
    {
        static void Main(string[] args)
        {
            var phone = new Phone(args);
            Console.Write(phone.Screen());
            string line;
            while (!phone.Ended && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                if (line.Trim().Length == 0)
                    continue;
                string error = phone.Do(line);
                if (error != null)
                    Console.WriteLine("! " + error);
                if (!phone.Ended)
                    Console.Write(phone.Screen());
            }
            Console.WriteLine("[app closed]");
        }
    }
}
