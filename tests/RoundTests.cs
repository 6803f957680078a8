/*
 * Plays five kinds of rounds through Play, tapping objects found by path or name and checking the
 * sounds, positions and level endings printed. Wrong taps must print no "dui" and leave objects as
 * they were; right taps must end the round once, with Play.Ends naming the next level. The bubble
 * test also drives Engine directly, disabling colliders and pressing screen points frame by frame,
 * to hit two coins at once. The last test deals repeatedly, because the cards come out at random.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Card matching (main), largest and smallest coin (zuida, zuixiao), addition and subtraction
// (jiafa, jianfa) and the bubbles (paopao), played from the host.
public class RoundTests {
	[Fact]
	public void Three_true_pairs_end_card_matching_and_load_pintu3 () {
		Play play = new Play("main");
		play.Do("wait 5");
		string end = "";
		// Cards are grouped by the last path segment, so each group is one true pair, tapped first
		// and last.
		foreach (var pair in play.List(@"weizhi\d/\d").GroupBy(Play.Kind)) {
			end = play.Do("tap " + pair.First(), "tap " + pair.Last(), "wait 2.5");
			Assert.Contains("sound dui", end);
		}
		end += play.Do("wait 10");
		Assert.Contains("anim haidao zhengque", end);
		// Three pairs must still give a single burst of fireworks.
		Assert.Single(Regex.Matches(end, "particles yanhualiziu"));
		Play.Ends(end, "pintu3");
		Assert.NotEmpty(play.List(@"zhengge/t1_1"));
	}

	[Fact]
	public void A_mismatch_or_the_same_card_twice_flips_back_and_counts_nothing () {
		Play play = new Play("main");
		play.Do("wait 5");
		string[] cards = play.List(@"weizhi\d/\d");
		string other = cards.First(c => Play.Kind(c) != Play.Kind(cards[0]));
		// The same card tapped twice is one failed try and a mismatch another, so "ll" is printed
		// twice.
		string said = play.Do("tap " + cards[0], "tap " + cards[0], "wait 1.5", "tap " + cards[0], "tap " + other, "wait 1.5");
		Assert.DoesNotContain("sound dui", said);
		Assert.Equal(2, Regex.Matches(said, "print ll").Count);
		Assert.Contains("rotation (0.00, 0.00, 0.00)", play.Show(cards[0]));
		Assert.Contains("rotation (0.00, 0.00, 0.00)", play.Show(other));
		Assert.Equal(6, play.List(@"weizhi\d/\d").Length);
	}

	[Theory]
	[InlineData("caidaxiao1", true)]
	[InlineData("caidaxiao2", false)]
	public void Only_the_largest_or_smallest_coin_ends_the_round (string level, bool largest) {
		Play play = new Play(level);
		play.Do("wait 10");
		// Sorting by kind, negated for largest, puts the answer first: kinds 1, 2 and 3 give the
		// order 3, 2, 1 when looking for the largest.
		string[] coins = play.List(@"weizhi\d/\d").OrderBy(c => int.Parse(Play.Kind(c)) * (largest ? -1 : 1)).ToArray();
		Assert.Equal(3, coins.Select(Play.Kind).Distinct().Count());
		string before = play.Show(coins[1]);
		play.Do("tap " + coins[1]);
		// A wrong coin moves at some point in the next ten 0.02 s steps, then settles back where
		// it was.
		Assert.Contains(Enumerable.Range(0, 10).Select(i => Play.Position(play.Do("wait 0.02", "show " + coins[1]))), p => p != Play.Position(before));
		Assert.DoesNotContain("sound dui", play.Do("wait 1", "tap " + coins[2], "wait 1"));
		Assert.Equal(before, play.Show(coins[1]));
		string end = play.Do("tap " + coins[0], "tap " + coins[0], "wait 11");
		// Tapping the answer twice still gives a single "dui".
		Assert.Single(Regex.Matches(end, "sound dui"));
		Play.Ends(end, "fenlei");
	}

	[Theory]
	[InlineData("jiajianfa1")]
	[InlineData("jiajianfa2")]
	public void Only_the_coin_named_like_the_answer_ends_the_sum (string level) {
		Play play = new Play(level);
		string intro = play.Do("wait 11");
		Assert.Contains("sound jiafashengyin11", intro);
		string[] answers = play.List(@"xiamianweizhi\d/\d");
		string[] operands = play.List(@"weizhi[02]/.*");
		string answer = null;
		// Operands and answers are tapped in turn; the first one that prints chengdong is the
		// answer, and every tap before it must print zaishi.
		foreach (string tap in operands.Concat(answers)) {
			string said = play.Do("tap " + tap);
			// Once the answer is found, later taps are made but not checked, since the round is
			// already ending.
			if (answer != null) continue;
			if (said.Contains("chengdong")) answer = Play.Kind(tap);
			else Assert.Contains("sound zaishi", said);
		}
		Assert.NotNull(answer);
		string end = play.Do("wait 21");
		Assert.Contains("sound jiafashengyin" + answer, end);
		Play.Ends(end, "paopao");
	}

	[Fact]
	public void Bubbles_count_the_target_coins_and_speak_the_count () {
		Play play = new Play("paopao");
		play.Do("wait 6.2");
		// The target digit is read from tiao's sprite, where "sprite guan6_3" gives "3".
		string target = play.Show("tiao").Split("sprite guan6_")[1].Trim();
		string[] coins = play.List(@"\d");
		Assert.Contains(target, coins);
		string other = coins.First(c => c != target);
		Assert.Contains("sound cuowupaopao", play.Do("tap " + other));
		Assert.DoesNotContain("sprite shuzi", play.Show("shuzi"));
		// Tapping the target twice speaks its sound only once, and the counter shows 1.
		Assert.Single(Regex.Matches(play.Do("tap " + target, "tap " + target), "sound qianshu" + target));
		Assert.Contains("sprite shuzi_1", play.Show("shuzi"));
		// Two target coins, from the second and third waves, hit in the same half second both go.
		// The host's lanes cross, so the other coins are set aside for these presses.
		play.Do("wait 3.2");
		GameObject[] hits = Engine.objects.Where(g => g.name == target).ToArray();
		Assert.Equal(2, hits.Length);
		// Without this, a press meant for a target could land on another coin whose lane crosses
		// it.
		foreach (GameObject coin in Engine.objects.Where(g => Regex.IsMatch(g.name, @"^\d$") && g.name != target)) coin.collider.enabled = false;
		// Each target is pressed and released at its screen point, with a frame after each, before
		// either coin has moved on.
		foreach (Vector3 at in hits.Select(hit => Camera.main.WorldToScreenPoint(hit.transform.position)).ToArray()) {
			Engine.Pointer(at, true);
			Engine.Frame();
			Engine.Pointer(at, false);
			Engine.Frame();
		}
		play.Do("wait 0.6");
		Assert.Empty(Engine.objects.Intersect(hits));
		string end = play.Do("wait 30");
		// The count spoken at the end is three: one coin tapped and the two pressed.
		Assert.Contains("sound shu3", end);
		Play.Ends(end, "fanghua");
		Assert.Contains("level fanghua is not in this code", end);
	}

	[Fact]
	public void With_addtwo_the_cards_come_from_six_kinds () {
		// Deals are random, so up to twenty are tried before failing.
		for (int i = 0; i < 20; i++) {
			Play play = new Play("main");
			PlayerPrefs.SetInt("addtwo", 1);
			play.Do("wait 5");
			if (play.List(@"weizhi\d/[45]").Length > 0) return;
		}
		Assert.Fail("no card of kind 4 or 5 in twenty deals");
	}
}
