using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays a level through the host as a user would, and reads what it prints.
public class Play {
	readonly StringWriter output = new StringWriter();
	readonly Host host;
	int read;

	public Play (string level) {
		host = new Host(output);
		host.Load(level);
	}

	// Runs commands, one a line, and returns what they printed.
	public string Do (params string[] commands) {
		foreach (string command in commands) host.Command(command);
		string all = output.ToString();
		string fresh = all.Substring(read);
		read = all.Length;
		return fresh;
	}

	public string Show (string name) { return Do("show " + name); }

	// The paths of active objects whose path matches the pattern.
	public string[] List (string pattern) {
		return Do("list").Split('\n').Select(l => l.Split(" (")[0]).Where(p => Regex.IsMatch(p, "^" + pattern + "$")).ToArray();
	}

	// The position in what show printed.
	public static string Position (string shown) { return shown.Split(" position ")[1].Split(" rotation")[0]; }

	// A level's ending: the fireworks, one more yanhuashu, and the next level loaded.
	public static void Ends (string said, string next) {
		Assert.Contains("particles yanhualiziu", said);
		Assert.Contains("prefs yanhuashu = 1", said);
		Assert.Matches("load level " + next, said);
	}

	public static string Kind (string path) { return path.Split('/').Last(); }
}
