/*
 * Drawing, clearing, sound and level-change helpers shared by the mini-games that Game1 runs. Each
 * object list is drawn by walking it and drawing only entries whose alive flag is set, and is
 * cleared by the matching kill method, which only resets that flag, so the objects stay in their
 * lists. The title screen, the sound loader and the next-level step all branch on gamePlaying, the
 * game chosen, while updateGameOver and updateNextLevel move gameState on when their counters run
 * out. Sound works as a pool: updateLoadSound fills five source slots for the current game and
 * builds 25 instances of each, and PlaySFX and StopSFX then work on those instances by slot
 * number, so updateLoadSound must run first. Backgrounds fill the rectangle from (128, 72) to
 * (1152, 648), and title text is centred on x 640, the middle of that span.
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
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Draws every live collectable at its stored top-left position with no tint. Like every
        /// draw method here, it must be called between spriteBatch.Begin and End, and dead entries
        /// are skipped rather than removed.
        /// </summary>
        public void drawCollectables()
        {
            foreach (GameObject go in collectables)
            {
                if (go.alive)
                {
                    // Color.White leaves the texture's own colours unchanged; with this overload
                    // the position is the sprite's top-left corner.
                    spriteBatch.Draw(go.sprite, go.position, Color.White);
                }
            }
        }

        /// <summary>
        /// Same pattern for the enemy list: only entries with alive set are drawn, untinted.
        /// </summary>
        public void drawEnemies()
        {
            foreach (GameObject go in enemies)
            {
                if (go.alive)
                {
                    spriteBatch.Draw(go.sprite, go.position, Color.White);
                }
            }
        }

        /// <summary>
        /// Draws live splatter untinted, ignoring each object's col; drawSplatterCol below walks
        /// the same list but applies that colour.
        /// </summary>
        public void drawSplatter()
        {
            foreach (GameObject go in splatter)
            {
                if (go.alive)
                {
                    spriteBatch.Draw(go.sprite, go.position, Color.White);
                }
            }
        }

        /// <summary>
        /// Draws the same splatter list as drawSplatter, but tints each sprite with its own col, so
        /// one grey or white texture can show in many colours. A game should call one of the two,
        /// not both, or each splat is drawn twice.
        /// </summary>
        public void drawSplatterCol()
        {
            foreach (GameObject go in splatter)
            {
                if (go.alive)
                {
                    spriteBatch.Draw(go.sprite, go.position, go.col);
                }
            }
        }

        /// <summary>
        /// Draws live player bullets from pBullet, untinted.
        /// </summary>
        public void drawPBullets()
        {
            foreach (GameObject go in pBullet)
            {
                if (go.alive)
                {
                    spriteBatch.Draw(go.sprite, go.position, Color.White);
                }
            }
        }

        /// <summary>
        /// Draws live enemy bullets from eBullet, untinted.
        /// </summary>
        public void drawEBullets()
        {
            foreach (GameObject go in eBullet)
            {
                if (go.alive)
                {
                    spriteBatch.Draw(go.sprite, go.position, Color.White);
                }
            }
        }

        /// <summary>
        /// Draws live bricks, untinted.
        /// </summary>
        public void drawBricks()
        {
            foreach (GameObject go in bricks)
            {
                if (go.alive)
                {
                    spriteBatch.Draw(go.sprite, go.position, Color.White);
                }
            }
        }

        /// <summary>
        /// Draws the single player object, and only while it is alive.
        /// </summary>
        public void drawPlayer()
        {
            if (player.alive)
            {
                spriteBatch.Draw(player.sprite, player.position, Color.White);
            }
        }

        /// <summary>
        /// The colours that tell players 1 to 4 apart where they share one sprite: the worms and
        /// the toilets.
        /// </summary>
        static readonly Color[] playerColour = { Color.Yellow, Color.DeepSkyBlue, Color.Red, Color.LimeGreen };

        /// <summary>
        /// Explosions show their two animation frames (counter1 1 and 2) as the sprite and its
        /// mirror image.
        /// </summary>
        public void drawBangs()
        {
            foreach (GameObject go in bang)
            {
                if (go.alive)
                {
                    // Any counter1 value other than 2, including 1, draws the sprite unflipped.
                    SpriteEffects frame = SpriteEffects.None;
                    if (go.counter1 == 2)
                        frame = SpriteEffects.FlipHorizontally;
                    // The long Draw overload is needed only for the SpriteEffects argument; a null
                    // source rectangle draws the whole texture, with no rotation, a zero origin,
                    // scale 1 and layer depth 0.
                    spriteBatch.Draw(go.sprite, go.position, null, Color.White, 0, Vector2.Zero, 1, frame, 0);
                }
            }
        }

        /// <summary>
        /// Builds the title screen for the game in gamePlaying: a banner or the game's name, three
        /// lines of story, the controller icons with their action labels, and a start prompt. Since
        /// gamePlaying is compared for equality, at most one game block draws; a value matching
        /// none of them gets only the heading and the start prompt.
        /// </summary>
        public void drawTitleScreen()
        {
            // A banner image, when one was loaded, is placed at the top-left corner of the
            // background area; otherwise the game's name from gameInfo is centred at x 640, y 100.
            if (gotBanner == true)
                spriteBatch.Draw(banner, new Vector2(128, 72), Color.White);

            if (gotBanner == false)
                CentreText(bigFont, gameInfo[gameInfoAt].name, 100, 640, Color.LightBlue);

            // Each game block uses the same layout: story lines at y 270, 295 and 320 (25 pixels
            // apart), the D-pad at x 138 and the other icons at x 228 in rows at y 370, 460 and
            // 550, with their labels at x 318.
            if (gamePlaying == GameRunning.ALL_YOUR_BEANS)
            {
                spriteBatch.DrawString(font, "   Billy The Blob loves to eat Baked Beans. He just can't get enough", new Vector2(138, 270), Color.Goldenrod);
                spriteBatch.DrawString(font, "of them, but the other blobs don't want him to eat them. You must use", new Vector2(138, 295), Color.Goldenrod);
                spriteBatch.DrawString(font, "superior speed and wind to help Billy eat all the beans!", new Vector2(138, 320), Color.Goldenrod);
                spriteBatch.Draw(xboxDPad, new Vector2(138, 370), Color.White);
                spriteBatch.Draw(xboxLThumb, new Vector2(228, 370), Color.White);
                spriteBatch.DrawString(bigFont, "MOVE", new Vector2(318, 380), Color.WhiteSmoke);
                spriteBatch.Draw(xboxAButton, new Vector2(228, 460), Color.White);
                spriteBatch.DrawString(bigFont, "BEAN GAS (WIND)", new Vector2(318, 460), Color.WhiteSmoke);
                
                spriteBatch.Draw(xboxYButton, new Vector2(228, 550), Color.White);
                spriteBatch.DrawString(bigFont, "TOGGLE ZOOM", new Vector2(318, 550), Color.WhiteSmoke);
            }

            if (gamePlaying == GameRunning.DESERT_RACE)
            {
                spriteBatch.DrawString(font, "   You must drive as fast as you can to get to each checkpoint. Avoid", new Vector2(138, 270), Color.Goldenrod);
                spriteBatch.DrawString(font, "enemy cars along the way or shoot them to get bonus time. You get some", new Vector2(138, 295), Color.Goldenrod);
                spriteBatch.DrawString(font, "extra time whenever you hit a checkpoint.", new Vector2(138, 320), Color.Goldenrod);
                // The fourth story line at y 345 is drawn in white to stand out from the gold
                // lines above it.
                spriteBatch.DrawString(font, "BLUE cars are bulletproof. YELLOW cars are explosive!", new Vector2(138, 345), Color.White);
                spriteBatch.Draw(xboxDPad, new Vector2(138, 370), Color.White);
                spriteBatch.Draw(xboxLThumb, new Vector2(228, 370), Color.White);
                spriteBatch.DrawString(bigFont, "STEERING", new Vector2(318, 380), Color.WhiteSmoke);
                spriteBatch.Draw(xboxRThumb, new Vector2(228, 460), Color.White);
                spriteBatch.DrawString(bigFont, "SPEED", new Vector2(318, 460), Color.WhiteSmoke);
                spriteBatch.Draw(xboxRTrig, new Vector2(228, 550), Color.White);
                spriteBatch.DrawString(bigFont, "FIRE", new Vector2(318, 550), Color.WhiteSmoke);
            }

            if (gamePlaying == GameRunning.ETMD_EARTHDEFENCE)
            {
                spriteBatch.DrawString(font, "   Earth has had it's first encounter with alien life and it's not", new Vector2(138, 270), Color.Goldenrod);
                spriteBatch.DrawString(font, "friendly. You must not let any aliens past you or they will attack", new Vector2(138, 295), Color.Goldenrod);
                spriteBatch.DrawString(font, "our planet. If the Earth's defenses reach 0% it's game over!", new Vector2(138, 320), Color.Goldenrod);
                spriteBatch.Draw(xboxDPad, new Vector2(138, 370), Color.White);
                spriteBatch.Draw(xboxLThumb, new Vector2(228, 370), Color.White);
                spriteBatch.DrawString(bigFont, "MOVE", new Vector2(318, 380), Color.WhiteSmoke);
                spriteBatch.Draw(xboxAButton, new Vector2(228, 460), Color.White);
                spriteBatch.DrawString(bigFont, "FIRE", new Vector2(318, 460), Color.WhiteSmoke);
            }

            if (gamePlaying == GameRunning.GREEDY_WORM)
            {
                spriteBatch.DrawString(font, "   All the greey worms in this mud pile are hungry for cup cakes.", new Vector2(138, 270), Color.Goldenrod);
                spriteBatch.DrawString(font, "SINGLE PLAYER - Survive as long as you can and eat cake for points.", new Vector2(138, 295), Color.Goldenrod);
                spriteBatch.DrawString(font, "MULTIPLAYER (1-4) - Eat cakes and trap other worms to win points!", new Vector2(138, 320), Color.Goldenrod);
                spriteBatch.Draw(xboxDPad, new Vector2(138, 370), Color.White);
                spriteBatch.Draw(xboxLThumb, new Vector2(228, 370), Color.White);
                spriteBatch.DrawString(bigFont, "MOVE", new Vector2(318, 380), Color.WhiteSmoke);
            }

            if (gamePlaying == GameRunning.HUNGRY_HUNGRY_TOILET)
            {
                spriteBatch.DrawString(font, "   These toilets are hungry, and what do hungry toilets eat? That's", new Vector2(138, 270), Color.Goldenrod);
                spriteBatch.DrawString(font, "right! Oranges! Beat the other toilets to score the most points within", new Vector2(138, 295), Color.Goldenrod);
                spriteBatch.DrawString(font, "the time limit. Find new ways to score extra points to win!", new Vector2(138, 320), Color.Goldenrod);
                spriteBatch.Draw(xboxDPad, new Vector2(138, 370), Color.White);
                spriteBatch.Draw(xboxLThumb, new Vector2(228, 370), Color.White);
                spriteBatch.DrawString(bigFont, "MOVE", new Vector2(318, 380), Color.WhiteSmoke);
                spriteBatch.Draw(xboxAButton, new Vector2(228, 460), Color.White);
                spriteBatch.DrawString(bigFont, "JUMP", new Vector2(318, 460), Color.WhiteSmoke);
                spriteBatch.Draw(xboxXButton, new Vector2(228, 550), Color.White);
                spriteBatch.DrawString(bigFont, "DASH", new Vector2(318, 550), Color.WhiteSmoke);
            }

            if (gamePlaying == GameRunning.JET_PACK_JACK)
            {
                spriteBatch.DrawString(font, "   Jack must go into the evil caves of planet Zog to find the stolen", new Vector2(138, 270), Color.Goldenrod);
                spriteBatch.DrawString(font, "cargo. Armed only with his laser gun and jet pack he must get the cargo", new Vector2(138, 295), Color.Goldenrod);
                spriteBatch.DrawString(font, "back to the teleporter and escape!", new Vector2(138, 320), Color.Goldenrod);
                spriteBatch.Draw(xboxDPad, new Vector2(138, 370), Color.White);
                spriteBatch.Draw(xboxLThumb, new Vector2(228, 370), Color.White);
                spriteBatch.DrawString(bigFont, "MOVE LEFT AND RIGHT", new Vector2(318, 380), Color.WhiteSmoke);
                spriteBatch.Draw(xboxLTrig, new Vector2(228, 460), Color.White);
                spriteBatch.DrawString(bigFont, "JET PACK", new Vector2(318, 460), Color.WhiteSmoke);
                spriteBatch.Draw(xboxRTrig, new Vector2(228, 550), Color.White);
                spriteBatch.DrawString(bigFont, "FIRE", new Vector2(318, 550), Color.WhiteSmoke);
            }

            if (gamePlaying == GameRunning.LAME_INVADERS)
            {
                spriteBatch.DrawString(font, "   Oh No! The evil Lame Invaders have decided to take over Earth!", new Vector2(138, 270), Color.Goldenrod);
                spriteBatch.DrawString(font, "You must take your starfighter and meet them head on. Take out as", new Vector2(138, 295), Color.Goldenrod);
                spriteBatch.DrawString(font, "many of those intergalactic idiots as you can!", new Vector2(138, 320), Color.Goldenrod);
                spriteBatch.Draw(xboxDPad, new Vector2(138, 370), Color.White);
                spriteBatch.Draw(xboxLThumb, new Vector2(228, 370), Color.White);
                spriteBatch.DrawString(bigFont, "MOVE", new Vector2(318, 380), Color.WhiteSmoke);
                spriteBatch.Draw(xboxAButton, new Vector2(228, 460), Color.White);
                spriteBatch.DrawString(bigFont, "FIRE", new Vector2(318, 460), Color.WhiteSmoke);
            }

            if (gamePlaying == GameRunning.POKER_GAME)
            {
                spriteBatch.DrawString(font, "   Welcome to the Poor Man's Video Poker. Each bet is 1 credit. After", new Vector2(138, 270), Color.Goldenrod);
                spriteBatch.DrawString(font, "the 1st cards are dealt, you can hold cards you want to keep and then", new Vector2(138, 295), Color.Goldenrod);
                spriteBatch.DrawString(font, "get a 2nd deal. If you get a good hand you win credits back.", new Vector2(138, 320), Color.Goldenrod);
                spriteBatch.Draw(xboxDPad, new Vector2(138, 370), Color.White);
                spriteBatch.Draw(xboxLThumb, new Vector2(228, 370), Color.White);
                spriteBatch.DrawString(bigFont, "MOVE", new Vector2(318, 380), Color.WhiteSmoke);
                spriteBatch.Draw(xboxAButton, new Vector2(228, 460), Color.White);
                spriteBatch.DrawString(bigFont, "SELECT", new Vector2(318, 460), Color.WhiteSmoke);
            }

            if (gamePlaying == GameRunning.REVENGE_OF_THE_BLOCKS)
            {
                spriteBatch.DrawString(font, "   After years of abuse at the hands of balls and bats everywhere The", new Vector2(138, 270), Color.Goldenrod);
                spriteBatch.DrawString(font, "Blocks have had enough and they're out for revenge. You must use", new Vector2(138, 295), Color.Goldenrod);
                spriteBatch.DrawString(font, "your balls to destroy them before they lay their vengeance upon you!", new Vector2(138, 320), Color.Goldenrod);
                spriteBatch.Draw(xboxDPad, new Vector2(138, 370), Color.White);
                spriteBatch.Draw(xboxLThumb, new Vector2(228, 370), Color.White);
                spriteBatch.DrawString(bigFont, "MOVE", new Vector2(318, 380), Color.WhiteSmoke);
            }

            if (gamePlaying == GameRunning.FISHY_FISHY)
            {
                spriteBatch.DrawString(font, "   You must guide your fishy through the ocean eating all the little", new Vector2(138, 270), Color.Goldenrod);
                spriteBatch.DrawString(font, "fish and avoiding the big fish that want to eat you, and other", new Vector2(138, 295), Color.Goldenrod);
                spriteBatch.DrawString(font, "obstacles that will drain your health.", new Vector2(138, 320), Color.Goldenrod);
                spriteBatch.Draw(xboxDPad, new Vector2(138, 370), Color.White);
                spriteBatch.Draw(xboxLThumb, new Vector2(228, 370), Color.White);
                spriteBatch.DrawString(bigFont, "MOVE", new Vector2(318, 380), Color.WhiteSmoke);
            }

            // Greedy Worm has a second way to start, so it gets its own prompt; every other game
            // gets the plain one, both centred at y 600.
            if (gamePlaying != GameRunning.GREEDY_WORM)
                CentreText(font, "PRESS START TO PLAY", 600, 640, Color.White);

            if (gamePlaying == GameRunning.GREEDY_WORM)
                CentreText(font, "PRESS 'START' FOR SINGLE PLAYER OR 'X' FOR MULTIPLAYER", 600, 640, Color.White);
        }

        /// <summary>
        /// Draws text horizontally centred on X at height Y; note that Y comes before X in the
        /// parameters. MeasureString gives the drawn width, and half of it is taken off X to find
        /// the left edge. For example, text 200 pixels wide centred on X 640 starts at x 540.
        /// </summary>
        public void CentreText(SpriteFont theFont, string theText, float Y, float X, Color aCol)
        {
            float length = theFont.MeasureString(theText).X;
            length = X - length/2;
            spriteBatch.DrawString(theFont, theText, new Vector2(length, Y), aCol);
        }

        /// <summary>
        /// Marks every enemy dead. The kill methods only clear alive, so the objects and the list
        /// lengths stay as they are and the draw methods simply skip them.
        /// </summary>
        public void killEnemies()
        {
            foreach (GameObject go in enemies)
            {
                go.alive = false;
            }
        }

        /// <summary>
        /// Marks every collectable dead; the list itself is left intact.
        /// </summary>
        public void killCollectables()
        {
            foreach (GameObject go in collectables)
            {
                go.alive = false;
            }
        }

        /// <summary>
        /// Marks every player bullet dead.
        /// </summary>
        public void killPBullets()
        {
            foreach (GameObject go in pBullet)
            {
                go.alive = false;
            }
        }

        /// <summary>
        /// Marks every enemy bullet dead.
        /// </summary>
        public void killEBullets()
        {
            foreach (GameObject go in eBullet)
            {
                go.alive = false;
            }
        }

        /// <summary>
        /// Marks every splatter object dead.
        /// </summary>
        public void killSplatter()
        {
            foreach (GameObject go in splatter)
            {
                go.alive = false;
            }
        }

        /// <summary>
        /// Marks every brick dead.
        /// </summary>
        public void killBricks()
        {
            foreach (GameObject go in bricks)
            {
                go.alive = false;
            }
        }

        /// <summary>
        /// Requests controller rumble by raising the stored duration and power to at least the
        /// values given, so a weaker or shorter request never cuts a stronger one short. Only
        /// player one's values, vibe1 and viPow1, are kept; a call for any other PlayerIndex does
        /// nothing.
        /// </summary>
        public void vibrate(PlayerIndex pi, int duration, float power)
        {
            if (pi == PlayerIndex.One)
            {
                // Keeps the larger value: if vibe1 is 30 and duration is 10, vibe1 stays 30; if
                // duration is 50, it becomes 50.
                if (duration > vibe1)
                {
                    vibe1 = duration;
                }
                if (power > viPow1)
                {
                    viPow1 = power;
                }
            }
        }

        /// <summary>
        /// Counts down the game-over pause, one step per call; once deathCounter reaches zero or
        /// below, gameState goes back to the title screen. A counter of 120 therefore returns to
        /// the title on the 120th call.
        /// </summary>
        public void updateGameOver()
        {
            deathCounter--;

            if (deathCounter <= 0)
            {
                gameState = GameRunning.GS_TITLESCREEN;
            }
        }

        /// <summary>
        /// Stops any sound still playing, loads the five sound-effect sources and the music for the
        /// game in gamePlaying, then rebuilds the pool of 25 playable instances per source. It must
        /// run before PlaySFX, PlayLoopSFX or StopSFX are used for a game.
        /// </summary>
        public void updateLoadSound()
        {
            numFx = 5;
            // Stops all 25 instances of each of the five slots before they are replaced; StopSFX
            // swallows errors, so this also works when no instances exist yet.
            for (int a = 0; a < 5; a++)
            {
                StopSFX(a);
            }

            // Loads defaults into all five slots first, so any slot a game does not override below
            // still holds a sound when instances are made from it.
            sfxSource[0] = Content.Load<SoundEffect>("SFX//sfx0");
            sfxSource[1] = Content.Load<SoundEffect>("SFX//sfx2");
            sfxSource[2] = Content.Load<SoundEffect>("SFX//sfx10");
            sfxSource[3] = Content.Load<SoundEffect>("SFX//sfx11");
            sfxSource[4] = Content.Load<SoundEffect>("SFX//sfx12");

            // Each game then overrides only the slots it uses, numbered in its own order. Fishy
            // Fishy, for example, sets slots 0 and 1 and keeps the defaults in slots 2 to 4; a
            // game that overrides nothing keeps all five defaults and leaves gameMusic unchanged.
            if (gamePlaying == GameRunning.ALL_YOUR_BEANS)
            {
                sfxSource[0] = Content.Load<SoundEffect>("SFX//sfx0");
                sfxSource[1] = Content.Load<SoundEffect>("SFX//sfx1");
                sfxSource[2] = Content.Load<SoundEffect>("SFX//sfx2");

                gameMusic = Content.Load<Song>("Music//game1");
            }

            if (gamePlaying == GameRunning.DESERT_RACE)
            {
                sfxSource[0] = Content.Load<SoundEffect>("SFX//sfx0");
                sfxSource[1] = Content.Load<SoundEffect>("SFX//sfx6");
                sfxSource[2] = Content.Load<SoundEffect>("SFX//sfx7");
                sfxSource[3] = Content.Load<SoundEffect>("SFX//sfx10");

                gameMusic = Content.Load<Song>("Music//game3");
            }

            if (gamePlaying == GameRunning.FISHY_FISHY)
            {
                sfxSource[0] = Content.Load<SoundEffect>("SFX//sfx8");
                sfxSource[1] = Content.Load<SoundEffect>("SFX//sfx2");
                

                gameMusic = Content.Load<Song>("Music//game4");
            }

            if (gamePlaying == GameRunning.GREEDY_WORM)
            {
                sfxSource[0] = Content.Load<SoundEffect>("SFX//sfx0");
                sfxSource[1] = Content.Load<SoundEffect>("SFX//sfx2");


                gameMusic = Content.Load<Song>("Music//game5");
            }

            if (gamePlaying == GameRunning.HUNGRY_HUNGRY_TOILET)
            {
                sfxSource[0] = Content.Load<SoundEffect>("SFX//sfx0");
                sfxSource[1] = Content.Load<SoundEffect>("SFX//sfx6");
                sfxSource[2] = Content.Load<SoundEffect>("SFX//sfx9");


                gameMusic = Content.Load<Song>("Music//game6");
            }

            if (gamePlaying == GameRunning.JET_PACK_JACK)
            {
                sfxSource[0] = Content.Load<SoundEffect>("SFX//sfx0");
                sfxSource[1] = Content.Load<SoundEffect>("SFX//sfx2");
                sfxSource[2] = Content.Load<SoundEffect>("SFX//sfx10");
                sfxSource[3] = Content.Load<SoundEffect>("SFX//sfx11");
                sfxSource[4] = Content.Load<SoundEffect>("SFX//sfx12");

                gameMusic = Content.Load<Song>("Music//game7");
            }

            if (gamePlaying == GameRunning.LAME_INVADERS)
            {
                sfxSource[0] = Content.Load<SoundEffect>("SFX//sfx6");
                sfxSource[1] = Content.Load<SoundEffect>("SFX//sfx10");
                sfxSource[2] = Content.Load<SoundEffect>("SFX//sfx13");

                gameMusic = Content.Load<Song>("Music//game8");
            }

            if (gamePlaying == GameRunning.POKER_GAME)
            {
                sfxSource[0] = Content.Load<SoundEffect>("SFX//sfx14");
                sfxSource[1] = Content.Load<SoundEffect>("SFX//sfx4");
                sfxSource[2] = Content.Load<SoundEffect>("SFX//sfx2");
                sfxSource[3] = Content.Load<SoundEffect>("SFX//sfx15");

                gameMusic = Content.Load<Song>("Music//game2");
            }

            if (gamePlaying == GameRunning.REVENGE_OF_THE_BLOCKS)
            {
                sfxSource[0] = Content.Load<SoundEffect>("SFX//sfx2");
                sfxSource[1] = Content.Load<SoundEffect>("SFX//sfx6");
                sfxSource[2] = Content.Load<SoundEffect>("SFX//sfx9");
                sfxSource[3] = Content.Load<SoundEffect>("SFX//sfx13");

                gameMusic = Content.Load<Song>("Music//music9");
            }

            if (gamePlaying == GameRunning.ETMD_EARTHDEFENCE)
            {
                sfxSource[0] = Content.Load<SoundEffect>("SFX//sfx6");
                sfxSource[1] = Content.Load<SoundEffect>("SFX//sfx10");
                sfxSource[2] = Content.Load<SoundEffect>("SFX//sfx13");

                gameMusic = Content.Load<Song>("Music//level7");
            }

            // numFx was set to 5 at the top of this method, so this block runs on every call.
            if (numFx != 9999)
            {
                // Builds the pool: for each of the 5 slots there are 25 instances, and
                // sfxInstance[slot, n] is the nth instance of that slot's sound.
                for (int b = 0; b < 25; b++)
                {
                    for (int a = 0; a < 5; a++)
                    {
                        // dispose of previous sound instances
                        try
                        {
                            // Releases the old instance before replacing it; any exception is
                            // ignored, which covers entries that were never created.
                            sfxInstance[a, b].Dispose();
                        }
                        catch
                        {
                        }

                        // create a new sound instances
                        sfxInstance[a, b] = sfxSource[a].CreateInstance();
                        // New instances play once by default; only the Jet Pack Jack case below
                        // turns looping on.
                        sfxInstance[a, b].IsLooped = false;
                    }
                }
                // Reset the index
                for (int a = 0; a < 5; a++)
                {
                    // Each slot's next-instance index starts again at 0 because its instances were
                    // all just recreated.
                    sfxIndex[a] = 0;
                }
                // In Jet Pack Jack, every instance of slot 4 loops until it is stopped with
                // StopSFX.
                if (gamePlaying == GameRunning.JET_PACK_JACK)
                {
                    for (int b = 0; b < 25; b++)
                    {
                        sfxInstance[4, b].IsLooped = true;
                    }
                }
            }
        }

        /// <summary>
        /// Plays the slot's sound on its next pooled instance and moves the index on, so up to 25
        /// copies of one sound can overlap. sourceNum is expected to be 0 to 4, the slots filled by
        /// updateLoadSound.
        /// </summary>
        public void PlaySFX(int sourceNum)
        {
            // Play the correct sound and update the next index
            sfxInstance[sourceNum, sfxIndex[sourceNum]].Play();
            sfxIndex[sourceNum]++;
            // Wraps round the 25 instances: after index 24 is played, the index goes to 25 and is
            // reset to 0, so the 26th call reuses the first instance.
            if (sfxIndex[sourceNum] >= 25)
            {
                sfxIndex[sourceNum] = 0;
            }
        }

        /// <summary>
        /// Same steps as PlaySFX; whether the sound repeats depends on IsLooped, which
        /// updateLoadSound sets only for slot 4 in Jet Pack Jack, so a looped sound keeps playing
        /// until StopSFX is called for its slot.
        /// </summary>
        public void PlayLoopSFX(int sourceNum)
        {
            // Play the correct sound and update the next index
            sfxInstance[sourceNum, sfxIndex[sourceNum]].Play();
            sfxIndex[sourceNum]++;
            if (sfxIndex[sourceNum] >= 25)
            {
                sfxIndex[sourceNum] = 0;
            }
        }

        /// <summary>
        /// Stops all 25 instances of one slot, which is the only way to end a looping instance
        /// started by PlayLoopSFX.
        /// </summary>
        public void StopSFX(int sourceNum)
        {
            // Exceptions, such as those raised when the pool has not been built, are swallowed,
            // and the remaining instances are then not reached.
            try
            {
                for (int a = 0; a < 25; a++)
                {
                    sfxInstance[sourceNum, a].Stop();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Tiles a texture across the background rectangle from (128, 72) up to, but not including,
        /// x 1152 and y 648, stepping by the texture's size. The offset shifts the whole grid, for
        /// scrolling; tiles that start inside the rectangle may run past its right or bottom edge.
        /// </summary>
        public void drawTiles(Vector2 theOff, Texture2D sprite)
        {
            int appW = sprite.Width;
            int appH = sprite.Height;

            // With a 64-pixel-wide texture and an X offset of 0, columns are drawn at 128, 192 and
            // so on up to 1088, giving 16 columns. A positive offset leaves a gap on the left,
            // while a negative one starts the first column left of 128.
            for (float X = 128 + theOff.X; X < 1152; X += appW)
            {
                for (float Y = 72 + theOff.Y; Y < 648; Y += appH)
                {
                    spriteBatch.Draw(sprite, new Vector2(X, Y), Color.White);
                }
            }
        }

        /// <summary>
        /// Draws one row of a texture along the bottom at y 584, starting at x 64 plus the X offset
        /// and stopping once x reaches 1152.
        /// </summary>
        public void drawCoral(Vector2 theOff, Texture2D sprite)
        {
            int appW = sprite.Width;

            // Each copy starts half a texture width after the last, so neighbours overlap by half.
            // Integer division means a 128-pixel texture steps 64, and a 65-pixel one steps 32.
            for (float X = 64 + theOff.X; X < 1152; X += (appW / 2))
            {
                spriteBatch.Draw(sprite, new Vector2(X, 584), Color.White);
            }
        }

        /// <summary>
        /// Runs the pause between levels for the game in gamePlaying and sets gameState back to
        /// running when it ends. Games with no branch here are left unchanged, so gameState stays
        /// where it was for them.
        /// </summary>
        public void updateNextLevel()
        {
            if (gamePlaying == GameRunning.ALL_YOUR_BEANS)
            {
                // In trial mode, after wave 3, trialCounter is set to 200 on every call during the
                // pause.
                if (Guide.IsTrialMode && wave > 3)
                    trialCounter = 200;
                // NLcounter drops by one per call; the level is set up only when it reaches zero
                // or below.
                NLcounter--;
                if (NLcounter <= 0)
                {
                    // Collectable 0 is marked dead before updateBeansMap and resetBean set up the
                    // next map, and then the music restarts from the start of gameMusic.
                    collectables[0].alive = false;
                    updateBeansMap();
                    resetBean();
                    
                    MediaPlayer.Play(gameMusic);
                    gameState = GameRunning.GS_GAMERUNNING;
                }
            }

            // Jet Pack Jack only waits out the counter; nothing else is reset here.
            if (gamePlaying == GameRunning.JET_PACK_JACK)
            {
                NLcounter--;
                if (NLcounter <= 0)
                {
                    gameState = GameRunning.GS_GAMERUNNING;
                }
            }

            if (gamePlaying == GameRunning.REVENGE_OF_THE_BLOCKS)
            {
                NLcounter--;
                // When the counter runs out, every one of the 200 bricks is cleared and the
                // bullets and splatter are removed before play resumes.
                if (NLcounter < 1)
                {
                    // reset the bricks
                    for (int a = 0; a < 200; a++)
                    {
                        // theStack is refilled with the indices 0 to 199 in order, and noStack is
                        // then set to 199, the last of those indices.
                        theStack[a] = a;
                        bricks[a].alive = false;
                    }
                    noStack = 199;
                    killEBullets();
                    killSplatter();
                    killPBullets();
                    // The kill target grows by 4 per wave: wave 2 needs 66 + 8 = 74, and
                    // leftToCome starts again at 0.
                    leftToKill = 66 + (wave) * 4;
                    leftToCome = 0;

                    gameState = GameRunning.GS_GAMERUNNING;
                }
            }

            // Earth Defence has no pause: it goes back to running on the first call.
            if (gamePlaying == GameRunning.ETMD_EARTHDEFENCE)
            {
                gameState = GameRunning.GS_GAMERUNNING;
            }
        }
    }
}
