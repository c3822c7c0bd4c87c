/*
 * Runs the game-selection menu each frame and draws the per-game level intro screen.
 * updateGameSelection reads the pad on up1, and compares the new state with the previous frame's
 * state so that each press acts once. The chosen entry, gameInfoAt, is mapped through gameInfo to
 * gamePlaying, and the matching banner and tile textures are loaded only when the selection
 * changes. drawLevelLoad later reads the shared gamePlaying, banner, wave and levelCycle fields,
 * so it depends on the selection having set banner first.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace _ellaVio
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        public void updateGameSelection()
        {            
            // fresh marks frames where the textures must be reloaded, so Content.Load is not
            // called on every frame.
            bool fresh = false;
            // A gameInfoAt of 0 means no entry has been picked yet, so the menu starts on entry 1
            // and loads its textures.
            if (gameInfoAt == 0) { gameInfoAt = 1; fresh = true; }
            // A sectCD of 999 is treated as a request to redraw the current entry; it is reset to
            // 0 so the request fires once.
            if (sectCD == 999) {
                sectCD = 0;
                fresh = true;
            }
            // The previous state must be saved before polling. Every check below needs both states
            // to tell a new press from a held one.
            oldGp = nowGp;
            nowGp = GamePad.GetState(up1);
            SignedInGamer thePlayer;
            // The stick counts only when it crosses 0.3 this frame, so holding it moves one step.
            // For example, Y going 0.1 then 0.5 moves once, and staying at 0.5 does not move
            // again.
            if (
                nowGp.ThumbSticks.Left.Y >= 0.3 && oldGp.ThumbSticks.Left.Y < 0.3 ||
                nowGp.DPad.Up == ButtonState.Pressed && oldGp.DPad.Up == ButtonState.Released
            )
            {
                fresh = true;
                gameInfoAt = gameInfoAt - 1;
                // Going up from entry 1 wraps to entry 10, so the list is treated as indices 1 to
                // 10.
                if (gameInfoAt < 1) { gameInfoAt = 10; }
            }
            if (
                nowGp.ThumbSticks.Left.Y <= -0.3 && oldGp.ThumbSticks.Left.Y > -0.3 ||
                nowGp.DPad.Down == ButtonState.Pressed && oldGp.DPad.Down == ButtonState.Released
            )
            {
                fresh = true;
                gameInfoAt = gameInfoAt + 1;
                // Going down from entry 10 wraps back to 1.
                if (gameInfoAt > 10) { gameInfoAt = 1; }
            }
            // B loads the main banner and switches theSection to 5.
            if (nowGp.Buttons.B == ButtonState.Pressed &&
                oldGp.Buttons.B == ButtonState.Released) {
                banner = Content.Load<Texture2D>("Global//mainBanner");
                theSection = 5;
            }
            if (nowGp.Buttons.Y == ButtonState.Pressed &&
                oldGp.Buttons.Y == ButtonState.Released) {
                    // The store opens only for a trial build with the Guide closed, a gamer signed
                    // in on up1 and purchase rights.
                    if (Guide.IsTrialMode && !Guide.IsVisible) {
                        thePlayer = Gamer.SignedInGamers[up1];
                        // The null check skips the store when no gamer is signed in on that pad.
                        if (thePlayer != null)
                            if (thePlayer.Privileges.AllowPurchaseContent && !Guide.IsVisible) {
                                Guide.ShowMarketplace(up1);
                            }
                    }
            }
            // gamePlaying follows the highlighted entry on every frame, not only when the
            // selection changes.
            gamePlaying = gameInfo[gameInfoAt].gamePointer;
            if (fresh == true) {
                // Each game has its own content folder holding a banner and a screenshot tile. If
                // the entry's game matches none of these values, banner and tile keep their last
                // textures.
                if (gamePlaying == GameRunning.ALL_YOUR_BEANS) {
                    banner = Content.Load<Texture2D>("Game6//banner6");
                    tile = Content.Load<Texture2D>("Game6//shot6");
                }
                if (gamePlaying == GameRunning.DESERT_RACE) {
                    banner = Content.Load<Texture2D>("Game4//banner4");
                    tile = Content.Load<Texture2D>("Game4//shot4");
                }
                if (gamePlaying == GameRunning.ETMD_EARTHDEFENCE) {
                    banner = Content.Load<Texture2D>("Game15//banner15");
                    tile = Content.Load<Texture2D>("Game15//shot15");
                }
                if (gamePlaying == GameRunning.FISHY_FISHY) {
                    banner = Content.Load<Texture2D>("Game12//banner12");
                    tile = Content.Load<Texture2D>("Game12//shot12");
                }
                if (gamePlaying == GameRunning.GREEDY_WORM) {
                    banner = Content.Load<Texture2D>("Game3//banner3");
                    tile = Content.Load<Texture2D>("Game3//shot3");
                }
                if (gamePlaying == GameRunning.HUNGRY_HUNGRY_TOILET) {
                    banner = Content.Load<Texture2D>("Game5//banner5");
                    tile = Content.Load<Texture2D>("Game5//shot5");
                }
                if (gamePlaying == GameRunning.JET_PACK_JACK) {
                    banner = Content.Load<Texture2D>("Game11//banner11");
                    tile = Content.Load<Texture2D>("Game11//shot11");
                }
                if (gamePlaying == GameRunning.LAME_INVADERS) {
                    banner = Content.Load<Texture2D>("Game1//banner1");
                    tile = Content.Load<Texture2D>("Game1//shot1");
                }
                if (gamePlaying == GameRunning.POKER_GAME) {
                    banner = Content.Load<Texture2D>("Game7//banner7");
                    tile = Content.Load<Texture2D>("Game7//shot7");
                }
                if (gamePlaying == GameRunning.REVENGE_OF_THE_BLOCKS) {
                    banner = Content.Load<Texture2D>("Game13//banner13");
                    tile = Content.Load<Texture2D>("Game13//shot13");
                }
            }
            // A is checked after the textures are loaded, so the banner in use at launch belongs
            // to the entry being started. The game then moves to theSection 1 with sectCD 5 and
            // GS_LOADING, and trialCounter is cleared.
            if (nowGp.Buttons.A == ButtonState.Pressed)
                if (oldGp.Buttons.A == ButtonState.Released) { 
                    theSection = 1; 
                    sectCD = 5; 
                    trialCounter = 0; 
                    gameState = GameRunning.GS_LOADING;
                }
        }

        /// <summary>
        /// Draws the intro screen for three games only; for any other gamePlaying value nothing is
        /// drawn. Each screen reuses the banner loaded during selection, drawn at (128, 72).
        /// </summary>
        public void drawLevelLoad()
        {
            if (gamePlaying == GameRunning.ALL_YOUR_BEANS)
            {
                spriteBatch.Draw(banner, new Vector2(128, 72), Color.White);
                CentreText(bigFont,  "LEVEL " + wave, 308, 640, Color.PaleGoldenrod);
                // levelCycle picks one of six couplets under the level title. A value outside 1 to
                // 6 leaves only the "LEVEL" line.
                if (levelCycle == 1) {
                    CentreText(font, "By fair or foul or any means", 358, 640, Color.Goldenrod);
                    CentreText(font, "I shall eat these tasty beans", 388, 640, Color.Goldenrod);
                }
                if (levelCycle == 2) {
                    CentreText(font, "I will not admit defeat", 358, 640, Color.Goldenrod);
                    CentreText(font, "While there's beans I've yet to eat", 388, 640, Color.Goldenrod);
                }
                if (levelCycle == 3) {
                    CentreText(font, "No bean too big, no bean too small", 358, 640, Color.Goldenrod);
                    CentreText(font, "My mission is to eat them all", 388, 640, Color.Goldenrod);
                }
                if (levelCycle == 4) {
                    CentreText(font, "Life is but a fruitless waste", 358, 640, Color.Goldenrod);
                    CentreText(font, "Without that lovely baked bean taste", 388, 640, Color.Goldenrod);
                }
                if (levelCycle == 5) {
                    CentreText(font, "I'd turn this planet upside down", 358, 640, Color.Goldenrod);
                    CentreText(font, "If it meant more beans were found", 388, 640, Color.Goldenrod);
                }
                if (levelCycle == 6) {
                    CentreText(font, "These baked wonders must be seen", 358, 640, Color.Goldenrod);
                    CentreText(font, "Somebody set up us the bean", 388, 640, Color.Goldenrod);
                }
            }
            if (gamePlaying == GameRunning.JET_PACK_JACK)
            {
                spriteBatch.Draw(banner, new Vector2(128, 72), Color.White);
                CentreText(bigFont, "LEVEL " + wave, 308, 640, Color.PaleGoldenrod);
                // The wording switches between singular and plural. For example, wave 1 gives "1
                // crate" and wave 3 gives "3 crates". A wave of 0 or below shows no goal line.
                if (wave == 1) { CentreText(font, "COLLECT " + wave + " crate to complete level", 358, 640, Color.Goldenrod); }
                if (wave > 1) { CentreText(font, "COLLECT " + wave + " crates to complete level", 358, 640, Color.Goldenrod); }
            }
            if (gamePlaying == GameRunning.REVENGE_OF_THE_BLOCKS)
            {
                spriteBatch.Draw(banner, new Vector2(128, 72), Color.White);
                // This screen puts its title higher, at 264, to make room for the next-life line
                // and the brick key below it.
                CentreText(bigFont, "LEVEL " + wave, 264, 640, Color.Red);
                CentreText(font, "NEXT EXTRA LIFE AT " + counter[4], 328, 640, Color.PaleGoldenrod);
                // Each key row is the same bricks[1] sprite tinted a different colour, with its
                // text at x 270. Rows are 30 pixels apart, starting at y 360.
                spriteBatch.Draw(bricks[1].sprite, new Vector2(190, 360), Color.Red);
                spriteBatch.DrawString(font, "Standard Brick - Will sometimes dive at you", new Vector2(270, 360), Color.Goldenrod);
                spriteBatch.Draw(bricks[1].sprite, new Vector2(190, 390), Color.Green);
                spriteBatch.DrawString(font, "Once Target is 0 hit one of these to complete level", new Vector2(270, 390), Color.Goldenrod);
                // Each later wave adds one more row. For example, wave 4 shows the red, green,
                // blue, yellow and silver rows, ending at y 480, and wave 6 or above shows all
                // seven.
                if (wave >= 2) {
                    spriteBatch.Draw(bricks[1].sprite, new Vector2(190, 420), Color.Blue);
                    spriteBatch.DrawString(font, "Tougher Brick - Takes 5 hits to destroy", new Vector2(270, 420), Color.Goldenrod);
                }
                if (wave >= 3) {
                    spriteBatch.Draw(bricks[1].sprite, new Vector2(190, 450), Color.Yellow);
                    spriteBatch.DrawString(font, "Fires a bullet when destroyed", new Vector2(270, 450), Color.Goldenrod);
                }
                if (wave >= 4) {
                    spriteBatch.Draw(bricks[1].sprite, new Vector2(190, 480), Color.Silver);
                    spriteBatch.DrawString(font, "Super Tough Brick - Takes 30 hits to destroy", new Vector2(270, 480), Color.Goldenrod);
                }
                if (wave >= 5) {
                    spriteBatch.Draw(bricks[1].sprite, new Vector2(190, 510), Color.Purple);
                    spriteBatch.DrawString(font, "Destroying one of these makes all off it's friends dive at you", new Vector2(270, 510), Color.Goldenrod);
                }
                if (wave >= 6) {
                    spriteBatch.Draw(bricks[1].sprite, new Vector2(190, 540), Color.Goldenrod);
                    spriteBatch.DrawString(font, "Fires in 3 directions when destroyed", new Vector2(270, 540), Color.Goldenrod);
                }
            }
        }
    }
}
