// The phone's part (stands in for the device's console, not an Android API): starts the app, prints the screen,
// then carries out a person's actions from standard input, one a line (see Phone.Do; blank lines and lines
// starting with # are skipped), printing the screen after each, until the input ends. Given a file (such as a shared
// .ctx), another app then opens that file with the app.
using System;

namespace Host
{
    static class Program
    {
        static int Main(string[] args)
        {
            try
            {
                var phone = Phone.Start(viewFile: args.Length > 0 ? args[0] : null);
                Console.Write(phone.Screen());
                for (string line; (line = Console.ReadLine()) != null;)
                {
                    if (string.IsNullOrWhiteSpace(line) || line.TrimStart().StartsWith("#")) continue;
                    Console.WriteLine("> " + line.Trim());
                    try
                    {
                        Console.Write(phone.Do(line));
                    }
                    catch (Phone.ActionException e)
                    {
                        Console.WriteLine("?? " + e.Message);
                    }
                }
                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine("!! The app stopped: " + e);
                return 1;
            }
        }
    }
}
