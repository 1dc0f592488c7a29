// Stand-in for an Android phone (none exists here): the console that starts the app and reads the user's commands.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace StandInPhone
{
    public static class Program
    {
        const string Help = "Órdenes: tap TEXTO | type TEXTO | tab N | back | pull | marker TÍTULO | push CLAVE=VALOR… | screen | quit";

        public static int Main(string[] args)
        {
            Console.WriteLine("Teléfono de prueba " + Phone.WidthPixels + "x" + Phone.HeightPixels + " px, densidad " + Phone.Density + ". " + Help);
            using (var phone = Phone.Start())
            {
                Console.Write(phone.Settle(1500, 20000));
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line.Length == 0)
                    {
                        continue;
                    }
                    var space = line.IndexOf(' ');
                    var command = space < 0 ? line : line.Substring(0, space);
                    var argument = space < 0 ? "" : line.Substring(space + 1).Trim();
                    try
                    {
                        switch (command)
                        {
                            case "tap": phone.Tap(argument); break;
                            case "type": phone.Type(argument); break;
                            case "tab": phone.Tab(int.Parse(argument)); break;
                            case "back": phone.Back(); break;
                            case "pull": phone.Pull(); break;
                            case "marker": phone.Marker(argument); break;
                            case "push": phone.Push(ParsePairs(argument)); break;
                            case "screen": break;
                            case "quit": return 0;
                            default: Console.WriteLine(Help); continue;
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("! " + ex.Message);
                    }
                    Console.WriteLine("----");
                    Console.Write(phone.Settle());
                }
            }
            return 0;
        }

        /// <summary>KEY=VALUE pairs; a value runs to the next " KEY=", so JSON values may hold spaces.</summary>
        public static Dictionary<string, string> ParsePairs(string text)
        {
            var pairs = new Dictionary<string, string>();
            var keys = Regex.Matches(text, @"(?:^|\s)(\w+)=");
            for (int i = 0; i < keys.Count; i++)
            {
                int start = keys[i].Index + keys[i].Length;
                int end = i + 1 < keys.Count ? keys[i + 1].Index : text.Length;
                pairs[keys[i].Groups[1].Value] = text.Substring(start, end - start).Trim();
            }
            return pairs;
        }
    }
}
