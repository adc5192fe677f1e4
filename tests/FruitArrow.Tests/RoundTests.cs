/*
 * Plays rounds of the arrow scene and checks scoring, cut fruit, praise, level results and the
 * panels at the end of a round. Round(level) opens a round, ShootThrough and Shoot fire arrows,
 * and End closes a round at a given score. Player.Run advances time so that timed effects can be
 * checked just before and just after their deadlines. Results are read from per-level PlayerPrefs
 * keys (RemainFruit_, YourbestScore, LevelStr, LockLevelID) and from the panels on bowAndArrow1.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests : GameTest
{
    /// <summary>
    /// Reads how full star number star is on a result panel. The star is the panel's child at that
    /// index, and its image is the star's first child.
    /// </summary>
    static float Fill(GameObject panel, int star) => panel.transform.GetChild(star).GetChild(0).GetComponent<Image>().fillAmount;

    [Fact]
    public void A_hit_scores_cuts_the_fruit_into_falling_halves_and_refunds_the_arrow_when_it_lands()
    {
        Round(1);
        // One hit on level 1 gives score 1, plays the cut sound and lowers RemainFruit_1 from 40
        // to 39.
        ShootThrough(1);
        Player.Run(0.2f);
        Assert.Equal("1", MainUtility.Instance.localScoreTXT.text);
        Assert.Contains("sound fruit cut plays", Log);
        Assert.Equal(39, PlayerPrefs.GetInt("RemainFruit_1"));
        // The cut fruit leaves two active halves.
        Assert.Equal(2, Player.Objects.Count(g => g.tag.StartsWith("Halffruit") && g.activeInHierarchy));
        Player.Run(1);
        // Once the arrow lands, the count reads 10 again because the hitting arrow is refunded,
        // and both halves have fallen below y -3.
        Assert.Equal("10", MainUtility.Instance.ArrowCount.text);
        Assert.All(Player.Objects.Where(g => g.tag.StartsWith("Halffruit") && g.activeInHierarchy), g => Assert.True(g.transform.position.y < -3));
        // On levels 1 to 3 the first half to fall out brings a new fruit; the other does not.
        Player.Run(1.5f);
        Assert.Equal(2, MainUtility.Instance.ballonList.Count);
    }

    [Theory]
    [InlineData(2, "Good")]
    [InlineData(3, "Excellent")]
    public void Hits_by_one_arrow_earn_praise_when_it_lands(int fruit, string praise)
    {
        // Two fruit hit by one arrow give Good and three give Excellent. The praise shows once the
        // arrow lands and is hidden one second later.
        Round(0);
        ShootThrough(fruit);
        Player.Run(1);
        Assert.True(Named("praise").activeSelf);
        Assert.Equal(praise, Named("praise").transform.GetChild(0).GetComponent<TextMesh>().text);
        Assert.Contains("sound " + praise.ToLower() + " plays", Log);
        Player.Run(1);
        Assert.False(Named("praise").activeSelf);
    }

    [Fact]
    public void The_last_arrow_that_hits_brings_one_more()
    {
        bowAndArrow1 round = Round(0);
        // With one arrow left, a hit leaves zero while the arrow flies.
        round.no_of_arrows = 1;
        ShootThrough(1);
        Player.Run(0.2f);
        Assert.Equal(0, round.no_of_arrows);
        // The next arrow is already nocked under the bow without a Rigidbody, even at zero arrows.
        Assert.Contains(Player.Objects, g => g.name == "arrow" && g.transform.parent == round.transform && !g.GetComponent<Rigidbody>());
        Player.Run(1);
        // The landing hit then adds one arrow back.
        Assert.Equal(1, round.no_of_arrows);
    }

    [Theory]
    [InlineData(1, 1)]
    [InlineData(5, 0)]
    public void A_lost_fruit_counts_down_and_only_levels_1_to_3_replace_it(int level, int replaced)
    {
        Round(level);
        int remain = PlayerPrefs.GetInt("RemainFruit_" + level);
        // A fruit moved to y 7.2 counts as lost on the next frame, and RemainFruit drops by one.
        // Level 1 brings a new fruit, while level 5 leaves ballonList empty.
        MainUtility.Instance.ballonList[0].transform.position = new Vector3(3, 7.2f, 0);
        Player.Frame();
        Assert.Equal(remain - 1, PlayerPrefs.GetInt("RemainFruit_" + level));
        Assert.Equal(replaced, MainUtility.Instance.ballonList.Count);
    }

    [Fact]
    public void A_passed_level_saves_its_best_and_shows_the_result_with_its_stars_filling()
    {
        bowAndArrow1 round = Round(1);
        // A score of 25 on level 1 stops the music, shows in both score slots of the result panel
        // and becomes YourbestScore1.
        End(round, 25);
        Assert.Contains("sound background music stops", Log);
        Assert.True(round.gameOverTXT.activeSelf);
        Assert.Equal("25", Score(round.gameOverTXT, 2));
        Assert.Equal("25", Score(round.gameOverTXT, 1));
        Assert.Equal(25, PlayerPrefs.GetInt("YourbestScore1"));
        Player.Run(1);
        // One second later, only star 2 is full.
        Assert.Equal(new[] { 0f, 1f, 0f }, new[] { Fill(round.gameOverTXT, 1), Fill(round.gameOverTXT, 2), Fill(round.gameOverTXT, 3) });
    }

    /// <summary>
    /// Each row gives a level, a score and the stars it earns, stored in LevelStr under the
    /// previous index. The next level's lock is cleared only with at least one star and only below
    /// level 10. For example, level 9 at 90 earns no star, so LockLevelID9 stays at its default of
    /// 1.
    /// </summary>
    [Theory]
    [InlineData(1, 20, 0)]
    [InlineData(2, 21, 1)]
    [InlineData(3, 35, 2)]
    [InlineData(4, 36, 3)]
    [InlineData(5, 51, 2)]
    [InlineData(6, 76, 3)]
    [InlineData(7, 71, 1)]
    [InlineData(8, 95, 2)]
    [InlineData(9, 90, 0)]
    [InlineData(10, 121, 2)]
    public void Each_level_rates_by_its_score_bands_and_opens_the_next(int level, int score, int stars)
    {
        End(Round(level), score);
        Assert.Equal(stars, PlayerPrefs.GetInt("LevelStr" + (level - 1)));
        Assert.Equal(stars > 0 && level < 10 ? 0 : 1, PlayerPrefs.GetInt("LockLevelID" + level, 1));
    }

    [Fact]
    public void Passing_level_10_shows_the_end_of_game_panel_and_the_congratulation_for_3_s()
    {
        bowAndArrow1 round = Round(10);
        // A score of 141 on level 10 opens the after-10 panel instead of the result panel. The
        // congratulation closes after 3 s, and that panel's star 3 is full.
        End(round, 141);
        Assert.True(round.gamecomplete_after10.activeSelf);
        Assert.False(round.gameOverTXT.activeSelf);
        Assert.True(round.congoDailog.activeSelf);
        Player.Run(3.05f);
        Assert.False(round.congoDailog.activeSelf);
        Assert.Equal(1, Fill(round.gamecomplete_after10, 3));
    }

    [Fact]
    public void Out_of_fruit_the_round_ends_3_s_later_on_the_final_panel()
    {
        bowAndArrow1 round = Round(1);
        // With one fruit left, losing it ends the round. The round is still in play at 2.9 s, and
        // at 3.1 s the final panel is open with no video offer.
        PlayerPrefs.SetInt("RemainFruit_1", 1);
        MainUtility.Instance.ballonList[0].transform.position = new Vector3(3, 7.2f, 0);
        Player.Run(2.9f);
        Assert.Equal(bowAndArrow1.GameStates.game, round.gameState);
        Player.Run(0.2f);
        Assert.True(round.gameoverdailog2.activeSelf);
        Assert.False(round.ShowVideoAddDailog.activeSelf);
    }

    [Fact]
    public void When_the_last_arrow_lands_the_round_ends_3_s_later_and_the_video_ring_counts_down_to_the_final_panel()
    {
        bowAndArrow1 round = Round(1);
        round.no_of_arrows = 1;
        // The only arrow is shot at a point below the bow.
        Shoot(-8, -1);
        Player.Run(1);
        Assert.Equal(bowAndArrow1.GameStates.game, round.gameState);
        // The video offer opens 3 s after the last arrow lands. Its ring is part way down at 5 s,
        // and by 10 s the offer gives way to the final panel.
        Player.Run(3);
        Assert.True(round.ShowVideoAddDailog.activeSelf);
        Image ring = round.ShowVideoAddDailog.transform.GetChild(1).GetChild(1).GetComponent<Image>();
        Player.Run(5);
        Assert.InRange(ring.fillAmount, 0.1f, 0.9f);
        Assert.False(round.gameoverdailog2.activeSelf);
        Player.Run(5);
        Assert.False(round.ShowVideoAddDailog.activeSelf);
        Assert.True(round.gameoverdailog2.activeSelf);
    }

    [Fact]
    public void Declining_the_video_opens_the_final_panel_at_once()
    {
        bowAndArrow1 round = Round(1);
        End(round, 12);
        // setfillAmount_1 opens the final panel at once. The offer is gone a frame later, and the
        // panel shows the score 12.
        round.setfillAmount_1();
        Assert.True(round.gameoverdailog2.activeSelf);
        Player.Frame();
        Assert.False(round.ShowVideoAddDailog.activeSelf);
        Assert.Equal("12", Score(round.gameoverdailog2, 2));
    }

    [Fact]
    public void A_watched_video_resumes_with_one_arrow_and_the_score_then_the_relax_round_ends_and_reports_the_best()
    {
        bowAndArrow1 round = Round(0);
        End(round, 12);
        // showVideoAdd plays the rewarded video and restarts the round, so the instance is fetched
        // again. The new round resumes with one arrow and score 12.
        round.showVideoAdd();
        Player.Run(0.1f);
        Assert.Contains("ads: rewarded video", Log);
        round = bowAndArrow1.instance;
        Assert.Equal(1, round.no_of_arrows);
        Assert.Equal("12", MainUtility.Instance.localScoreTXT.text);
        // The second end goes straight to the final panel, saves 15 as the best for level 0 and
        // sends 15 to the leaderboard.
        End(round, 15);
        Assert.True(round.gameoverdailog2.activeSelf);
        Assert.False(round.ShowVideoAddDailog.activeSelf);
        Assert.Equal(15, PlayerPrefs.GetInt("YourbestScore0"));
        Assert.Contains("leaderboard LEADERBOARD_ID_PLACEHOLDER: score 15", Log);
    }

    [Fact]
    public void Without_a_connection_Watch_hides_the_loading_screen_and_opens_the_final_panel()
    {
        bowAndArrow1 round = Round(1);
        End(round, 12);
        // Offline, Watch hides the loading screen within 0.05 s and opens the final panel.
        Application.internetReachability = NetworkReachability.NotReachable;
        round.showVideoAdd();
        Player.Run(0.05f);
        Assert.False(round.loadingScreen.activeSelf);
        Assert.True(round.gameoverdailog2.activeSelf);
    }
}
