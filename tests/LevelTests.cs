/*
 * Loads three levels and checks one effect in each from show or gizmos output: the first slot
 * flies in from the chest to its place, the tint turns the material blue, and the waypoints draw
 * yellow wire spheres.
 */
using Xunit;

// The entrance (ruchangdonghua), the tint (shujiyanse) and the waypoints (Waypoint).
public class LevelTests {
	[Fact]
	public void The_entrance_opens_the_chest_and_flies_the_first_slot_in_from_it () {
		Play play = new Play("ruchangdonghua");
		string place = Play.Position(play.Show("weizhi0")), chest = Play.Position(play.Show("kaishiweizhi"));
		Assert.Contains("anim xiangzhi kai", play.Do("wait 0.14"));
		float x = X(Play.Position(play.Show("weizhi0")));
		// After 0.14 s the slot is still flying, so its x lies nearer the chest's x than its
		// resting place's x.
		Assert.True(System.Math.Abs(x - X(chest)) < System.Math.Abs(x - X(place)));
		play.Do("wait 1");
		Assert.Equal(place, Play.Position(play.Show("weizhi0")));
	}

	/// <summary>
	/// Takes x from Vector3 text, for example "(1.50, 2.00, 0.00)" gives 1.5.
	/// </summary>
	static float X (string position) { return float.Parse(position.Trim('(').Split(',')[0], System.Globalization.CultureInfo.InvariantCulture); }

	[Fact]
	public void The_tint_turns_the_material_blue () {
		Play play = new Play("shujiyanse");
		play.Do("wait 0.02");
		Assert.Contains("colour RGBA(0.000, 0.000, 1.000, 1.000)", play.Show("shujiyanse"));
	}

	[Fact]
	public void Each_waypoint_draws_a_yellow_wire_sphere () {
		Play play = new Play("Waypoint");
		string position = Play.Position(play.Show("Waypoint1"));
		string drawn = play.Do("gizmos");
		// Splitting on n matches gives n+1 parts, so three spheres leave four parts.
		Assert.Equal(3, drawn.Split("wire sphere RGBA(1.000, 0.920, 0.016, 1.000)").Length - 1);
		Assert.Contains("at " + position + " radius 0.05", drawn);
	}
}
