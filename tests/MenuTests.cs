/*
 * Checks the program's own screens around the games through GameFixture: the start-up sequence and
 * which pad becomes the main one, moving and wrapping through the game list with its artwork, and
 * the store button in trial mode. It also covers going back and launching a game. Sections are
 * compared by number. The last test runs the program as its own process to see that Back on the
 * press-start screen makes it exit with code 0.
 */
using System.Diagnostics;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace ellaVio.Tests
{
    [Collection("game")]
    public class MenuTests
    {
        readonly GameFixture fx;

        public MenuTests(GameFixture fx)
        {
            this.fx = fx;
            fx.ToSelect();
        }

        [Fact]
        public void StartUpShowsLogoThenStartMakesThatPadTheMainPad()
        {
            // Setting section 3 with gameInfoAt 0 and sectCD 200 restarts the start-up sequence:
            // section 2 must follow within 10 and section 5 within 400.
            fx.Do(() =>
            {
                fx.Set("gameInfoAt", 0);
                fx.Set("sectCD", 200);
                fx.Set("theSection", 3);
            });
            Assert.True(fx.Until(() => fx.Value<int>("theSection") == 2, 10));
            Assert.Equal(new Color(60, 60, 110), fx.Pixel(640, 360));
            Assert.True(fx.Until(() => fx.Value<int>("theSection") == 5, 400));
            Assert.Equal(new Color(60, 50, 100), fx.Pixel(640, 100));

            // Start is pressed on pad 2, and that pad becomes up1, with gNum[1] set to 2 and the
            // list at entry 1.
            fx.Press("Start", 2);
            Assert.Equal(4, fx.Get<int>("theSection"));
            Assert.Equal(PlayerIndex.Two, fx.Get<PlayerIndex>("up1"));
            Assert.Equal(2, fx.Get<int[]>("gNum")[1]);
            Assert.Equal(1, fx.Get<int>("gameInfoAt"));
        }
    
        [Fact]
        public void GameSelectWrapsLoadsArtGoesBackAndLaunches()
        {
            // Stepping down to entry 10 loads its tile; one more DPadDown wraps to entry 1 and
            // DPadUp wraps back to 10. Texture names are compared after doubled slashes are
            // collapsed to one.
            while (fx.Get<int>("gameInfoAt") != 10)
                fx.Press("DPadDown");
            Assert.Equal("Game13/shot13", fx.Get<Texture2D>("tile").Name.Replace("//", "/"));
            fx.Press("DPadDown");
            Assert.Equal(1, fx.Get<int>("gameInfoAt"));
            Assert.Equal("Game6/banner6", fx.Get<Texture2D>("banner").Name.Replace("//", "/"));
            fx.Press("DPadUp");
            Assert.Equal(10, fx.Get<int>("gameInfoAt"));

            // Trial mode and nobody signed in: Y opens no store and changes nothing.
            fx.Press("Y");
            Assert.Equal(4, fx.Get<int>("theSection"));
            Assert.Equal(10, fx.Get<int>("gameInfoAt"));

            // B leaves the list for section 5, and Start is pressed there before game 8 is
            // launched.
            fx.Press("B");
            Assert.Equal(5, fx.Get<int>("theSection"));
            fx.Press("Start");

            fx.Launch(8);
            Assert.Equal(1, fx.Get<int>("gamePlaying"));
            Assert.Equal(1, fx.Get<int>("theSection"));
            // B during a game returns to the list in section 4.
            fx.Press("B");
            Assert.Equal(4, fx.Get<int>("theSection"));
        }

        [Fact]
        public void BackOnPressStartScreenEndsTheProgram()
        {
            string dir = Path.GetDirectoryName(typeof(_ellaVio.Game1).Assembly.Location);
            // DOTNET_STARTUP_HOOKS makes the runtime load VirtualPad.dll into the new process
            // before the program starts; standard input is closed after the two commands.
            ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(dir, "ellaVio.dll"));
            start.Environment["DOTNET_STARTUP_HOOKS"] = Path.Combine(dir, "VirtualPad.dll");
            start.RedirectStandardInput = true;
            using (Process game = Process.Start(start))
            {
                game.StandardInput.WriteLine("wait 6000");
                game.StandardInput.WriteLine("press Back");
                game.StandardInput.Close();
                // Up to 60 seconds are allowed for the exit, and exit code 0 is required.
                Assert.True(game.WaitForExit(60000), "the program did not end");
                Assert.Equal(0, game.ExitCode);
            }
        }
    }
}
