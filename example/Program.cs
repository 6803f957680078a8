// Starts a level of the game and plays it from commands on standard input, one a line:
// wait S, tap NAME, drag NAME ONTO, show NAME, list, gizmos.
Host host = new Host(System.Console.Out);
host.Load(args.Length > 0 ? args[0] : "main");
string line;
while ((line = System.Console.ReadLine()) != null) host.Command(line);
