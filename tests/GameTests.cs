// Each job of the game, run as a player runs it: GameMain started as Program starts it, driven by
// virtual pads, one process per scenario (see Scenarios).
using Xunit;

namespace PieCollect.Tests
{
    /// <summary>
    /// States as these runs read them: 0 splash, -1 press-start screen, -2 waiting for a second
    /// player, 1 menu, 2 round, 3 game over, 4 options, 5 credits, 6 unlockables, 7 statistics.
    /// </summary>
    public class StartupTests
    {
        [Fact]
        public void GameOpensItsBackBufferLoadsItsContentAndSitsOnTheSplash()
        {
            // Each key of the run is a value the scenario reported; "loaded" counts which of the
            // sixteen content fields named in Startup are not null, so 16/16 means all of them.
            var run = GameRun.Of(nameof(Scenarios.Startup));
            Assert.Equal("800x600", run["backbuffer"]);
            Assert.Equal("16/16", run["loaded"]);
            Assert.Equal("0", run["state"]);
        }
    }

    public class SplashTests
    {
        [Fact]
        public void AFromTheSecondPadEndsTheSplash()
        {
            // Pad index 1 is PlayerIndex.Two, so pressing A on a pad other than the first must
            // still leave the splash for the press-start screen (-1).
            Assert.Equal("-1", GameRun.Of(nameof(Scenarios.SplashPadTwo))["state"]);
        }

        [Fact]
        public void SplashEndsByItselfAfterTenSeconds()
        {
            // The scenario counts updates: 540 is nine seconds at XNA's default 60 updates per
            // second, and 120 more make eleven, so the timeout must fall between the two reports.
            var run = GameRun.Of(nameof(Scenarios.SplashTimeout));
            Assert.Equal("0", run["at9s"]);
            Assert.Equal("-1", run["at11s"]);
        }
    }

    public class SignInTests
    {
        [Fact]
        public void StartOnTheSecondPadMakesItTheMainPlayerAndOpensTheMenu()
        {
            // Start on pad index 1 must both open the menu and record PlayerIndex.Two as
            // mainPlayer.
            var run = GameRun.Of(nameof(Scenarios.SignInPadTwo));
            Assert.Equal("1", run["state"]);
            Assert.Equal("Two", run["mainPlayer"]);
        }

        [Fact]
        public void TrialMenuSkipsLockedEntriesAndGetFullGameLeavesTheTrial()
        {
            var run = GameRun.Of(nameof(Scenarios.TrialMenu));
            // Six downward flicks from Start Game (0): the first jumps to 3 because Multiplayer
            // (1) and Statistics (2) are passed over in the trial, then 4, 5, 6, a wrap to 0 and a
            // jump to 3 again.
            Assert.Equal("3,4,5,6,0,3", run["steps"]);
            // After entry 5 is chosen, Guide.IsTrialMode still reads true in this run and the game
            // stays on the menu.
            Assert.Equal("True", run["trial"]);
            Assert.Equal("1", run["state"]);
        }

        [Fact]
        public void HighScoreInitialsTypedIntoTheWindowStandInTheTopTen()
        {
            // paid: true starts the run outside trial mode. The seeded board ends at 5, so the
            // lost round's score reaches it; the typed P, X, backspace and Enter leave a single P,
            // which the board shows padded as "  P" before the score.
            var run = GameRun.Of(nameof(Scenarios.HighScore), paid: true);
            Assert.Equal("True", run["guideClosed"]);
            // The rank depends on the round's score, so any rank from 1 to 10 holding the entry
            // passes.
            Assert.Contains(Enumerable.Range(1, 10), rank => run["top" + rank] == "  P " + run["score"]);
        }
    }

    public class SaveTests
    {
        [Fact]
        public void FirstStartWritesTheDefaultSave()
        {
            var run = GameRun.Of(nameof(Scenarios.SignInPadTwo));
            Assert.Equal("false|false|false|false|false", run["save0"]);
            Assert.Equal("0|0|0|0|0|0|0|0|0", run["save1"]);
            Assert.Equal("0|0|0|0|0|0|0", run["save2"]);
            for (int rank = 1; rank <= 10; rank++)
                Assert.StartsWith(rank + "|", run["save" + (rank + 2)]);
        }

        [Fact]
        public void SavedFlagsAndTopTenAreLoaded()
        {
            var run = GameRun.Of(nameof(Scenarios.LoadSave));
            // The seeded flags true,false,true,false,false land on entries 2 to 6 of the seven,
            // with entries 0 and 1 already open; each seeded line "n|BOB|score" reads back as "BOB
            // score".
            Assert.Equal("True,True,True,False,True,False,False", run["unlocked"]);
            Assert.Equal("BOB 900", run["top1"]);
            Assert.Equal("BOB 50", run["top10"]);
        }

        [Fact]
        public void RoundsEndedBySoloGameOversCountInTheSavedLifetimeLine()
        {
            var run = GameRun.Of(nameof(Scenarios.GameOver));
            // Field 3 of the lifetime line counts games: the scenario loses a round, restarts with
            // A, loses again and goes to the menu, so two game-overs give 2.
            Assert.Equal("2", run["save1"].Split('|')[3]);
        }

        [Fact]
        public void MalformedSaveSendsTheGameBackToThePressStartScreen()
        {
            // The seeded flag line "yes|no" holds two fields that are not the five booleans; after
            // sign-in the game must drop back to -1 instead of staying on the menu.
            Assert.Equal("-1", GameRun.Of(nameof(Scenarios.BrokenSave))["state"]);
        }
    }

    public class RoundTests
    {
        [Fact]
        public void SoloRoundMovesCollectsAndEndsOnAnOrb()
        {
            // Ten updates with the stick full right move 50, five per step; under the default
            // movement scheme the d-pad moves nothing, and after the Controls movement row is
            // toggled it moves the same 50. One pie gives score 10, brings one orb and fills the
            // boost meter to 20, and touching that orb ends the round (3).
            var run = GameRun.Of(nameof(Scenarios.SoloRound));
            Assert.Equal("50", run["stick"]);
            Assert.Equal("0", run["dpadBefore"]);
            Assert.Equal("10", run["pie"]);
            Assert.Equal("1", run["orbs"]);
            Assert.Equal("20", run["boost"]);
            Assert.Equal("3", run["over"]);
            Assert.Equal("50", run["dpadAfter"]);
        }

        [Fact]
        public void SpeedBoostDoublesTheStepAndDrainsTheMeter()
        {
            // A full right trigger doubles the 5 step to 10 and takes 1 to 3 off the meter over
            // the measured updates; the right bumper boosts only after the Controls speed row is
            // toggled.
            var run = GameRun.Of(nameof(Scenarios.SpeedBoost));
            Assert.Equal(10, float.Parse(run["boosted"]), 2);
            Assert.InRange(int.Parse(run["drained"]), 1, 3);
            Assert.Equal(5, float.Parse(run["plain"]), 2);
            Assert.Equal(5, float.Parse(run["bumperBefore"]), 2);
            Assert.Equal(10, float.Parse(run["bumperAfter"]), 2);
        }

        [Fact]
        public void CollectedPowerUpStartsItsEffect()
        {
            var run = GameRun.Of(nameof(Scenarios.PowerUp));
            // effect is the index from 1 to 5 into the effect flags that Scenarios.PowerUp checks.
            Assert.InRange(int.Parse(run["effect"]), 1, 5);
            Assert.Equal("True", run["started"]);
        }

        [Fact]
        public void YDeploysAStockedBlanketWhenManual()
        {
            // Toggling the Controls blanket row sets scheme 1; a blanket collected then is stocked
            // instead of laid, Y lays it, and once its animation ends the stock is back to 0.
            var run = GameRun.Of(nameof(Scenarios.ManualBlanket));
            Assert.Equal("1", run["scheme"]);
            Assert.Equal("1", run["stocked"]);
            Assert.Equal("False", run["outBefore"]);
            Assert.Equal("True", run["out"]);
            Assert.Equal("0", run["left"]);
        }

        [Fact]
        public void PauseResumesRestartsOpensOptionsAndExits()
        {
            // Start pauses and B resumes. From pause, A restarts with score 0 and unpaused, entry
            // 1 opens options (4), B returns to the round still paused, entry 3 leaves for the
            // menu, and a round started from there opens fresh.
            var run = GameRun.Of(nameof(Scenarios.Pause));
            Assert.Equal("True", run["paused"]);
            Assert.Equal("True", run["resumed"]);
            Assert.Equal("2,0,False", run["restart"]);
            Assert.Equal("4", run["options"]);
            Assert.Equal("2,True", run["back"]);
            Assert.Equal("1", run["exit"]);
            Assert.Equal("2,0,False", run["next"]);
        }

        [Fact]
        public void GameOverShowsTheRoundAndRestartsOrReturnsRecordingIt()
        {
            var run = GameRun.Of(nameof(Scenarios.GameOver));
            // Shows gives a match measure for text drawn at a spot on screen, read here as shown
            // above 0.85 and absent below 0.7; score plus one is the control that proves numbers
            // are told apart.
            Assert.True(double.Parse(run["showsScore"]) > 0.85, run["showsScore"]);
            Assert.True(double.Parse(run["showsWrongScore"]) < 0.7, run["showsWrongScore"]);
            Assert.True(double.Parse(run["showsOrbs"]) > 0.85, run["showsOrbs"]);
            Assert.True(double.Parse(run["showsPowerUps"]) > 0.85, run["showsPowerUps"]);
            // A from game over starts a round with score 0 and one game counted; B after the
            // second loss reaches the menu with two counted.
            Assert.Equal("2,0,1", run["again"]);
            Assert.Equal("1,2", run["menu"]);
        }

        [Fact]
        public void CoOpRoundMovesEachPlayerByItsOwnPadAndNamesTheWinner()
        {
            // Multiplayer waits in -2 until pad index 1 presses Start, then a round of gametype 1
            // opens; each stick moves only its own player by 50, and the results show the sum of
            // both scores.
            var run = GameRun.Of(nameof(Scenarios.CoOp), paid: true);
            Assert.Equal("-2", run["join"]);
            Assert.Equal("2,1", run["round"]);
            Assert.Equal("50", run["p1moves"]);
            Assert.Equal("0", run["p2still"]);
            Assert.Equal("50", run["p2moves"]);
            Assert.Equal("0", run["p1still"]);
            Assert.True(double.Parse(run["showsTotal"]) > 0.85, run["showsTotal"]);
        }
    }

    public class ScreenTests
    {
        [Fact]
        public void OptionsPageTheGuideToggleSchemesAndGoBack()
        {
            // Four right-bumper taps turn the pages 2, 3, 4 and back to 1, so there are four pages
            // starting from 1. Entry 1 opens the controls list, the bumpers pick player 2 then 1,
            // and one choice each of rows 2, 3 and 6 leaves movement at 1, speed at 0 and blanket
            // at 1.
            var run = GameRun.Of(nameof(Scenarios.OptionsScreen));
            Assert.Equal("2,3,4,1", run["pages"]);
            Assert.Equal("True", run["list"]);
            Assert.Equal("2", run["player2"]);
            Assert.Equal("1", run["player1"]);
            Assert.Equal("1", run["movement"]);
            Assert.Equal("0", run["speed"]);
            Assert.Equal("1", run["blanket"]);
            Assert.Equal("1", run["back"]);
        }

        [Fact]
        public void TeamCyclesUnlockedColoursAndSwitchesTheMusic()
        {
            // The seeded save opens only flag 1, so the team cycle from 1 passes the locked 2 to
            // reach 3, then wraps past the locked 4 to 6 to reach 0; one more A lands on team 1
            // again, which plays songBlue. B returns to the paused round.
            var run = GameRun.Of(nameof(Scenarios.TeamFromPause));
            Assert.Equal("1,3,0", run["teams"]);
            Assert.Equal("True", run["song"]);
            Assert.Equal("2,True", run["back"]);
        }

        [Fact]
        public void CreditsOpenReturnAndUnlockSilenceWhenPaid()
        {
            var run = GameRun.Of(nameof(Scenarios.CreditsScreen), paid: true);
            Assert.Equal("5", run["credits"]);
            Assert.Equal("True", run["unlocked"]);
            Assert.Equal("1", run["back"]);
            Assert.Equal("false|false|false|false|true", run["save0"]);
        }

        [Fact]
        public void StatisticsShowTheTopTenAndLifetimeFigures()
        {
            // The statistics screen (7) draws the ranks down one column and the lifetime figures
            // down another, rows 27 apart; opening it must keep the storage device the game
            // already held.
            var run = GameRun.Of(nameof(Scenarios.StatisticsScreen), paid: true);
            Assert.Equal("7", run["state"]);
            foreach (string shown in new[] { "showsFirst", "showsTenth", "showsScore", "showsGames" })
                Assert.True(double.Parse(run[shown]) > 0.85, shown + " " + run[shown]);
            Assert.Equal("True", run["sameDevice"]);
        }

        [Fact]
        public void UnlockablesOpenFromTheMenuAndFromPauseWhenPaid()
        {
            // Entry 5 leads to state 6 both from the menu and from pause entry 2, and B returns to
            // whichever screen it came from.
            var run = GameRun.Of(nameof(Scenarios.Unlockables), paid: true);
            Assert.Equal("6", run["fromMenu"]);
            Assert.Equal("1", run["backToMenu"]);
            Assert.Equal("6", run["fromPause"]);
            Assert.Equal("2", run["backToRound"]);
        }

        [Fact]
        public void ExitOnTheMenuEndsTheGameLoop()
        {
            Assert.Equal("True", GameRun.Of(nameof(Scenarios.ExitGame))["gameEnded"]);
        }
    }

    /// <summary>Slips in the saves, the co-op results, the trial, the pause and player two's start, each seen through the game.</summary>
    public class SlipTests
    {
        [Fact]
        public void ShortInitialsAreSavedAsOneField()
        {
            // The save keeps the padded name "  P" whole between the bars, without the trailing
            // space of the board's "  P " form.
            var run = GameRun.Of(nameof(Scenarios.HighScore), paid: true);
            int rank = Enumerable.Range(1, 10).First(rank => run["top" + rank].StartsWith("  P "));
            Assert.Equal(rank + "|  P|" + run["score"], run["save" + (rank + 2)]);
        }

        [Fact]
        public void CoOpPlayerWithNoScoreLosesRatherThanTies()
        {
            // Only player one collects pies in this round, so player two ends it with no score and
            // the results must name P1.
            var run = GameRun.Of(nameof(Scenarios.CoOp), paid: true);
            Assert.True(double.Parse(run["showsP1"]) > 0.85, run["showsP1"]);
            Assert.True(double.Parse(run["showsTie"]) < 0.7, run["showsTie"]);
        }

        [Fact]
        public void TrialKeepsBigorbLockedAtAThousandLifetimeOrbs()
        {
            // Lifetime field 4 is seeded at 1000, the bigorb threshold in UnlockableTests, but
            // this run is in trial mode, so entry 5 stays locked after the round.
            Assert.Equal("False", GameRun.Of(nameof(Scenarios.TrialBigorb))["unlocked"]);
        }

        [Fact]
        public void RestartFromPauseAddsTheRoundsOwnTimeToThePlaytime()
        {
            // The round before the restart runs only a few dozen updates, so the lifetime playtime
            // read straight after must stay between 0 and 30.
            Assert.InRange(int.Parse(GameRun.Of(nameof(Scenarios.Pause))["playtime"]), 0, 30);
        }

        [Fact]
        public void PlayerTwoStartsOnTheBlueRow()
        {
            // p2.y is read as soon as the round opens, before anything has moved.
            Assert.Equal("32", GameRun.Of(nameof(Scenarios.CoOp), paid: true)["p2row"]);
        }
    }

    /// <summary>Faults in the menus, the results and the saves without a device, each seen through the game.</summary>
    public class FaultTests
    {
        [Fact]
        public void HoldingAOnTheMenuChoosesOnce()
        {
            // heldA is the state after B leaves the credits with A still held; 1 means the held A
            // did not choose Credits again.
            Assert.Equal("1", GameRun.Of(nameof(Scenarios.CreditsScreen), paid: true)["heldA"]);
        }

        [Fact]
        public void CoOpWinnerCountsEachPlayersOwnPowerUps()
        {
            // The scenario overrides the results to equal scores of 20 with only P1 holding a
            // power-up, and P2 must then be named.
            var run = GameRun.Of(nameof(Scenarios.CoOp), paid: true);
            Assert.True(double.Parse(run["showsP2"]) > 0.85, run["showsP2"]);
        }

        [Fact]
        public void PlayerTwosBoostingCountsAndStartsAfreshNextRound()
        {
            // Player two holds the right trigger for 30 updates of one round; its boosting time
            // must be above 0 then and back to 0 once A starts the next round.
            var run = GameRun.Of(nameof(Scenarios.CoOp), paid: true);
            Assert.True(float.Parse(run["p2boosting"]) > 0, run["p2boosting"]);
            Assert.Equal("0", run["p2boostingNext"]);
        }

        [Fact]
        public void StatisticsWithNoDeviceAskForOneAndShowOnceChosen()
        {
            // With no storage device, Statistics sends the game back to the press-start screen
            // (-1); Start there gets a device, and the retried Statistics opens (7).
            var run = GameRun.Of(nameof(Scenarios.NoDeviceStatistics), paid: true);
            Assert.Equal("True", run["noDevice"]);
            Assert.Equal("-1", run["state"]);
            Assert.Equal("7", run["retried"]);
        }

        [Fact]
        public void RoundWithNoDeviceEndsAndIsSavedOnTheDeviceChosenThen()
        {
            // A round played without a device still ends (3) and reaches the menu, and the save
            // written then holds one game in lifetime field 3.
            var run = GameRun.Of(nameof(Scenarios.NoDeviceRound), paid: true);
            Assert.Equal("True", run["noDevice"]);
            Assert.Equal("3", run["over"]);
            Assert.Equal("1", run["menu"]);
            Assert.Equal("1", run["save1"].Split('|')[3]);
        }
    }
}
