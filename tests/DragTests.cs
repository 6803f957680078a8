/*
 * Plays two drag levels through Play: each test drags coins onto targets by object path, then
 * checks the sounds printed, what is shown or hidden, where coins end up, and finally the level's
 * ending with Play.Ends. The sorting test first drops a coin on a post of another kind and checks
 * that it comes back unchanged.
 */
using System.Linq;
using Xunit;

// Coin drag matching (Pengzhuang, tuodong) and sorting (fenlei, zhuang, yidong).
public class DragTests {
	[Fact]
	public void Coins_dropped_on_the_outlines_finish_the_picture () {
		Play play = new Play("pintu3");
		play.Do("wait 8.5");
		play.Do("drag t1_1 tishi1", "wait 1");
		// A coin dropped on its outline snaps to the position of the matching weizhi slot.
		Assert.Equal(Play.Position(play.Show("weizhi1")), Play.Position(play.Show("t1_1")));
		string said = "";
		for (int i = 1; i <= 4; i++) {
			said = play.Do("drag t" + i + "_1 tishi" + i);
			Assert.Contains("sound pinqianok", said);
			Assert.Contains("renderer shown", play.Show("wan" + i));
			Assert.Contains("renderer hidden", play.Show("tishi" + i));
			Assert.Empty(play.List("zhengge/t" + i + "_1"));
		}
		// The ending may start printing during the last drop, so that drop's output is kept and
		// joined to the wait's.
		string end = said + play.Do("wait 14");
		Play.Ends(end, "caidaxiao[12]");
	}

	[Fact]
	public void A_coin_on_the_other_post_goes_back_and_counts_nothing () {
		Play play = new Play("fenlei");
		play.Do("wait 5");
		// Play.Kind takes the last path segment, so a post zhengge/2 and a coin zhengge/weizhi0/2
		// share kind "2".
		string[] posts = play.List(@"zhengge/\d"), coins = play.List(@"zhengge/weizhi\d/\d");
		string coin = coins[0], other = posts.First(p => Play.Kind(p) != Play.Kind(coin));
		string before = play.Show(coin);
		string said = play.Do("drag " + coin + " " + other, "wait 1");
		Assert.DoesNotContain("sound qianshengyin", said);
		Assert.Equal(before, play.Show(coin));
		foreach (string c in coins) {
			said = play.Do("drag " + c + " zhengge/" + Play.Kind(c));
			Assert.Contains("sound qianshengyin", said);
			Assert.Empty(play.List(c.Replace("(", @"\(")));
		}
		string end = said + play.Do("wait 11");
		Assert.Contains("anim haidao zhengque", end);
		Play.Ends(end, "jiajianfa[12]");
	}
}
