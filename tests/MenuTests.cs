/*
 * Opens the parental gate in two menus by reading the three digits it shows and tapping them, then
 * checks which panels are active and which colliders are enabled. Code is the shared step: it
 * reads each digit from a sprite name. The tests cover the correct code, a wrong entry, the back
 * buttons and sharing, where the bonus is paid only on the first share.
 */
using System.IO;
using System.Linq;
using Xunit;

// The parental gate (shuoc) and the share page (fenxiang_jinru).
public class MenuTests {
	static string[] Code (Play play) {
		play.Do("wait 0.1");
		// A sprite shown as "sprite e7" gives the digit "7" for that place.
		return Enumerable.Range(0, 3).Select(i => play.Show("shangshu" + i).Split("sprite e")[1].Trim()).ToArray();
	}

	[Fact]
	public void The_shown_code_opens_the_shop_and_its_back_button_restores_the_menu () {
		Play play = new Play("shop");
		string[] code = Code(play);
		play.Do(code.Select(d => "tap " + d).ToArray());
		Assert.Contains("inactive", play.Show("shuoc"));
		// The leading space keeps "inactive" from matching.
		Assert.Contains(" active", play.Show("goumai"));
		Assert.Contains("collider disabled", play.Show("goumai_an"));
		play.Do("tap goumaifanhui");
		Assert.Contains("inactive", play.Show("goumai"));
		Assert.Contains("collider enabled", play.Show("goumai_an"));
		Assert.Contains(" active", play.Show("xiaoguo"));
	}

	[Fact]
	public void A_wrong_entry_clears_and_the_gate_back_button_restores_the_menu () {
		Play play = new Play("share");
		string[] code = Code(play);
		// Always differs from the third digit and stays within 1 to 9: 0 gives 1, 8 gives 9, 9
		// gives 1.
		string wrong = (int.Parse(code[2]) % 9 + 1).ToString();
		play.Do("tap " + code[0], "tap " + code[1]);
		// Entered digits are shown as y sprites; the slot filled second shows the second digit.
		Assert.Contains("sprite y" + code[1], play.Show("zhongshu1"));
		play.Do("tap " + wrong);
		// A wrong third digit resets all three slots to y0 and leaves the share page shut.
		for (int i = 0; i < 3; i++) Assert.Contains("sprite y0", play.Show("zhongshu" + i));
		Assert.Contains("inactive", play.Show("fenxiangyemia1"));
		play.Do("tap fanhui");
		Assert.Contains("inactive", play.Show("shuoc"));
		Assert.Contains("collider enabled", play.Show("fenxiang_an"));
	}

	[Fact]
	public void Sharing_posts_to_the_authorised_network_and_pays_the_bonus_once () {
		Play play = new Play("share");
		play.Do(Code(play).Select(d => "tap " + d).ToArray());
		Assert.Contains("collider disabled", play.Show("fenxiang_an"));
		play.Do("tap facebook");
		Assert.Contains(" active", play.Show("sharew"));
		string first = play.Do("tap share_an");
		Assert.Contains("share FaceBook", first);
		Assert.Contains("image http://", first);
		// The first share writes yanhuashu as 50, and the shu label shows it.
		Assert.Contains("prefs yanhuashu = 50", first);
		Assert.Contains("text 50", play.Show("shu"));
		string second = play.Do("tap share_an");
		Assert.Contains("share FaceBook", second);
		// A second share still posts but writes no prefs, so the bonus is paid once.
		Assert.DoesNotContain("prefs", second);
		string sina = play.Do("tap sina", "tap share_an");
		Assert.Contains("share SinaWeibo", sina);
		// The Sina share's image is a local file path, taken from the text after "image ".
		Assert.True(File.Exists(sina.Split("image ")[1].Trim()));
		play.Do("tap fanhui_an");
		Assert.Contains("inactive", play.Show("sharew"));
		Assert.Contains("collider enabled", play.Show("fenxiang_an"));
	}
}
