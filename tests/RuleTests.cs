// The rules the jobs rest on, class by class, without a running game.
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace PieCollect.Tests
{
    /// <summary>
    /// getTopScores leaves index 0 out of the ranking, with ranks 1 to 10 after it; new
    /// Leaderboard(true) starts from AAA at 1000 down to 100 in steps of 100, as the expected lists
    /// show.
    /// </summary>
    public class LeaderboardTests
    {
        [Fact]
        public void NewScoreShiftsLowerRanksDownAndRankTenDropsOff()
        {
            Leaderboard board = new Leaderboard(true);
            // 850 goes in at rank 3 between 900 and 800, every lower rank moves down one, and the
            // old rank ten, 100, falls off.
            Assert.True(board.enterNewScore(850, "NEW", true));
            string[] top = board.getTopScores();
            Assert.Equal(new[] { "AAA 1000", "AAA 900", "NEW 850", "AAA 800", "AAA 700", "AAA 600", "AAA 500", "AAA 400", "AAA 300", "AAA 200" }, top.Skip(1));
        }

        [Fact]
        public void TieTakesTheHigherRank()
        {
            Leaderboard board = new Leaderboard(true);
            // An equal score is placed above the one already there: TIE 800 takes rank 3 and AAA
            // 800 moves to rank 4.
            board.enterNewScore(800, "TIE", true);
            Assert.Equal("TIE 800", board.getTopScores()[3]);
            Assert.Equal("AAA 800", board.getTopScores()[4]);
        }

        [Fact]
        public void ScoreBelowRankTenOrOnlyCheckedLeavesTheBoard()
        {
            Leaderboard board = new Leaderboard(true);
            // 99 is below rank ten's 100 and is refused; with false as the last argument a winning
            // 5000 is reported as placing, but the board stays equal to a fresh one.
            Assert.False(board.enterNewScore(99, "LOW", true));
            Assert.True(board.enterNewScore(5000, "CHK", false));
            Assert.Equal(new Leaderboard(true).getTopScores(), board.getTopScores());
        }
    }

    public class EmployeeStarsTests
    {
        // usability is (time safe or boosting / play time + power-ups × 20 / score) / 2.
        [Theory]
        [InlineData(500, 80, 0, 100, 3)] // usability 0.4: 5 × 0.6
        [InlineData(1200, 100, 0, 100, 6)] // usability 0.5: 12 × 0.5, under the top clamp
        [InlineData(2000, 0, 0, 100, 10)] // 20 clamps to 10
        [InlineData(500, 300, 0, 100, 0)] // usability 1.5 would give a negative count
        [InlineData(0, 10, 0, 100, 0)] // score 0 makes the power-up share NaN
        public void StarsFollowTheFormulaWithinZeroToTen(int score, int inSafeHaven, int numPowerUps, int gameplayTime, double expected)
        {
            // The second and fourth arguments are 0 in every row, so usability comes only from
            // inSafeHaven, numPowerUps and gameplayTime. Stars are score / 100 × (1 − usability),
            // then clamped: 1200 with 100 of 100 safe gives usability 0.5 and 12 × 0.5 = 6, and
            // 500 with 300 safe gives 5 × −0.5 = −2.5, held at 0.
            Assert.Equal(expected, EmployeeStars.calculateStars(score, 0, inSafeHaven, 0, numPowerUps, gameplayTime), 6);
        }
    }

    public class UnlockableTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each one starts with a fresh Unlockable
        /// and the constructor's trial setting.
        /// </summary>
        readonly Unlockable unlocks = new Unlockable();

        /// <summary>
        /// Trial mode is switched off before each test and back on in Dispose, so the trial state
        /// is left on after every test.
        /// </summary>
        public UnlockableTests()
        {
            Guide.IsTrialMode = false;
        }

        public void Dispose()
        {
            Guide.IsTrialMode = true;
        }

        [Fact]
        public void EachGoalUnlocksAtItsThreshold()
        {
            // Each goal is met exactly at its threshold and not one below: classic at 40, quiff
            // and silence at 10, green and bigorb at 1000.
            Assert.False(unlocks.unlockclassic(39));
            Assert.True(unlocks.unlockclassic(40));
            Assert.False(unlocks.unlockquiff(9));
            Assert.True(unlocks.unlockquiff(10));
            Assert.False(unlocks.unlockgreen(999));
            Assert.True(unlocks.unlockgreen(1000));
            Assert.False(unlocks.unlockbigorb(999));
            Assert.True(unlocks.unlockbigorb(1000));
            Assert.False(unlocks.unlocksilence(9));
            Assert.True(unlocks.unlocksilence(10));
        }

        [Fact]
        public void TrialUnlocksNothing()
        {
            // With trial mode on, every threshold that passed in the test above fails.
            Guide.IsTrialMode = true;
            Assert.False(unlocks.unlockclassic(40));
            Assert.False(unlocks.unlockquiff(10));
            Assert.False(unlocks.unlockgreen(1000));
            Assert.False(unlocks.unlockbigorb(1000));
            Assert.False(unlocks.unlocksilence(10));
        }
    }

    public class MovementTests
    {
        /// <summary>
        /// A 768 by 568 viewport, whose title-safe area is what the edge checks test against.
        /// </summary>
        static readonly Viewport Screen = new Viewport(0, 0, 768, 568);

        [Theory]
        [InlineData(0, 769, 100)] // past the right edge
        [InlineData(0, -1, 100)] // past the left edge
        [InlineData(1, 100, 449)] // below the bottom edge, 120 above the safe area's bottom
        [InlineData(1, 100, -1)] // above the top edge
        public void EnemyReversesAtEachTitleSafeEdge(int axis, float x, float y)
        {
            Enemy enemy = new Enemy { Position = new Vector2(x, y) };
            // movement is private, so reflection sets the axis: the assertion below reads 0 as
            // movement along x and 1 as movement along y.
            typeof(Enemy).GetField("movement", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(enemy, axis);
            // collisions sets the direction and Update then moves 3 along it; in every row tested
            // the move reads −3.
            enemy.collisions(Screen);
            enemy.Update(new GameTime());
            Vector2 moved = enemy.Position - new Vector2(x, y);
            Assert.Equal(-3, axis == 0 ? moved.X : moved.Y);
        }

        [Fact]
        public void EnemyInsideKeepsItsDirection()
        {
            // Inside the area the direction is left alone: one update takes x from 100 to 103.
            Enemy enemy = new Enemy { Position = new Vector2(100, 100) };
            enemy.collisions(Screen);
            enemy.Update(new GameTime());
            Assert.Equal(103, enemy.Position.X);
        }

        [Theory]
        [InlineData(900, 700, 768, 518)]
        [InlineData(-5, -5, 0, 0)]
        [InlineData(300, 200, 300, 200)]
        public void PlayerIsClampedToTheTitleSafeAreaWithItsOrb(float x, float y, float clampedX, float clampedY)
        {
            // The clamp lets x reach the full width 768 but y only 518, 50 short of 568, and
            // brings negatives back to 0; in every row OrbAway sits 16 right and 16 below the
            // player.
            Player player = new Player { OrbAway = new Sprite2D(), Position = new Vector2(x, y) };
            player.collisions(Screen);
            Assert.Equal(new Vector2(clampedX, clampedY), player.Position);
            Assert.Equal(new Vector2(clampedX + 16, clampedY + 16), player.OrbAway.Position);
        }

        [Fact]
        public void SpeedGaugeShowsTheFrameOfEachMeterBand()
        {
            Player player = new Player();
            Gauge gauge = new Gauge { X = 777 };
            // A meter of 10 sets no frame, so X keeps its 777. The frame then steps by 508: 20 and
            // 39 give 508, 40 gives 1016, 60 gives 1524, 80 and 99 give 2032, and 100 gives 2540.
            player.speedtimer = 10;
            player.handleSpeedgauge(gauge);
            Assert.Equal(777, gauge.X);
            foreach ((int meter, int frame) in new[] { (0, 0), (20, 508), (39, 508), (40, 1016), (60, 1524), (80, 2032), (99, 2032), (100, 2540) })
            {
                player.speedtimer = meter;
                player.handleSpeedgauge(gauge);
                Assert.Equal(frame, gauge.X);
            }
        }

        [Theory]
        [InlineData(0, 0, 100)]
        [InlineData(1, 200, 300)]
        [InlineData(2, 400, 500)]
        [InlineData(3, 600, 700)]
        [InlineData(4, 1000, 1100)]
        [InlineData(5, 800, 900)]
        [InlineData(6, 1200, 1300)]
        public void BlanketOpensAndClosesOnItsColoursRows(int colour, int openRow, int closeRow)
        {
            // Each colour opens on its own row and closes on the row 100 below it; colour 4 uses
            // rows 1000 and 1100, and colour 5 uses rows 800 and 900.
            PicnicBlanket blanket = new PicnicBlanket { colour = colour };
            blanket.beginAnimation();
            blanket.Update(new GameTime());
            Assert.Equal(openRow, blanket.Source.Y);
            // endAnimation comes before beginDeAnimation, so the closing row is read after a
            // finished opening.
            blanket.endAnimation();
            blanket.beginDeAnimation();
            blanket.Update(new GameTime());
            Assert.Equal(closeRow, blanket.Source.Y);
        }

        [Fact]
        public void CollectedPieMovesClearOfThePlayer()
        {
            Player player = new Player { Position = new Vector2(300, 300) };
            // A 256-square collider from 188 to 444 on each axis, centred on 316, which is 16 past
            // the player's position on both axes.
            player.spawnCollider = new Rectangle(300 - 112, 300 - 112, 256, 256);
            Pie pie = new Pie();
            // The pie is put back on the player every time, and each time it must be collected (1)
            // and moved to a 16-square box clear of the collider.
            for (int i = 0; i < 20; i++)
            {
                pie.Position = player.Position;
                Assert.Equal(1, pie.collision(player, Screen));
                Assert.False(new Rectangle((int)pie.Position.X, (int)pie.Position.Y, 16, 16).Intersects(player.spawnCollider));
            }
        }
    }
}
