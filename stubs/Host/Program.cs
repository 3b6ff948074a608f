// The start on this machine: `dotnet run --project stubs/Host [data folder]` starts RenteTix on the
// phone stand-in and reads actions from standard input, one a line, printing the page after each.
using System;
using RenteTix.Host;

var phone = new Phone(args.Length > 0 ? args[0] : "data", Console.Out, Console.ReadLine);
Console.Write(phone.Screen());
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    Console.WriteLine("> " + line);
    if (!phone.Do(line))
        Console.WriteLine("(nothing on this page answers '" + line.Trim() + "')");
    Console.Write(phone.Screen());
}
