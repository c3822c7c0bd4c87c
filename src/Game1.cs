/*
 * Runs a collection of games for up to four gamepads on a 1280x720 fullscreen back buffer.
 * theSection picks the top-level screen: 3 loads the logo and banner, 2 shows the logo while
 * sectCD counts down, 5 waits for Start to choose the main control pad, 4 is game selection, and 1
 * runs a game through the gameState machine. Update and Draw check these values in separate if
 * blocks rather than else-if, so a block that changes the state lets a later block act on the new
 * state in the same frame. Player slots 1 to 4 are tied to pads through padIn, gNum and up1 to
 * up4, which the join screen fills and updateSetPlayers applies to the chosen game. Every object
 * pool is allocated once in Initialize.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;

namespace _ellaVio
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        /// <summary>
        /// Picks which update and draw routines run while theSection is 1; it starts in the loading
        /// state.
        /// </summary>
        int gameState = GameRunning.GS_LOADING;
        /// <summary>
        /// Starts at 3, which has no Draw block of its own, so the first frames show only the
        /// border until Update loads the logo and moves on.
        /// </summary>
        int theSection = 3;
        /// <summary>
        /// Frame countdown reused by several sections. Its 200 frames of logo display last about
        /// 3.3 seconds at XNA's default 60 updates per second. It is set to 999 whenever play
        /// returns to game selection, and in the loading state it must reach zero before
        /// updateLoading runs.
        /// </summary>
        int sectCD = 200;
        int levelCycle = 1;
        int wave = 1;
        int gamePlaying;
        int leftToKill = 50;
        int leftToCome = 50;
        int shootCount = 0;
        float theSpeed = 1.0f;
        int badBanked = 50;
        string info="X";
        int viewType = 1;
        int numFx = 0;
        Texture2D pauseScreen;
        Texture2D border;
        Texture2D trisplash;
        Texture2D noTex;
        Texture2D sidePanel;
        Texture2D extraTex1;
        Texture2D extraTex2;
        Texture2D extraTex3;
        Texture2D extraTex4;
        Texture2D extraTex5;
        Texture2D[] tBank;
        const int MAXINTBANK = 40;
        int matchType;
        int aCounter = 0;
        int bCounter = 0;
        bool quickInit=true;
        Texture2D tile;
        Vector2 tileOffset=new Vector2(0f,0f);
        GameObject player;
        GameObject[] enemies;
        GameObject[] pBullet;
        GameObject[] eBullet;
        GameObject[] collectables;
        GameObject[] bang;
        GameObject[] star;
        GameObject[] bricks;
        Texture2D[] gImage;
        float trialCounter = 0.0f;
        /// <summary>
        /// Indexed by pad number; slots 1 to 4 are the ones set here. An entry is true once that
        /// pad has joined, and updatePlayerCheck uses it to stop a pad joining twice.
        /// </summary>
        bool[] padIn;//controller stuff
        int numPlayers;
        int secondsLeft;
        /// <summary>
        /// Frames left in the current second; it wraps from below zero back to 59, so sixty Update
        /// calls make one second.
        /// </summary>
        int secondFrames;
        /// <summary>
        /// When true, updatePause runs instead of updatePlaying, the explosion animation in Update
        /// stops, and Draw overlays pauseScreen.
        /// </summary>
        bool paused;
        GameObject[] splatter;
        int splatIndex;
        int NLcounter;
        Texture2D banner;
        Texture2D xboxLThumb;
        Texture2D xboxAButton;
        Texture2D xboxDPad;
        Texture2D xboxXButton;
        Texture2D xboxRThumb;
        Texture2D xboxRTrig;
        Texture2D xboxLTrig;
        Texture2D xboxYButton;
        bool gotBanner=false;
   
        bool[,] bridgeFloor;

        /// <summary>
        /// Pad that controls menus and player slot 1. It is chosen on the Start screen and used for
        /// pause input and rumble; up2 to up4 are set from gNum by updateSetPlayers.
        /// </summary>
        PlayerIndex up1;
        PlayerIndex up2;
        PlayerIndex up3;
        PlayerIndex up4;
        
        
        int score;
        int nextCount;
        int gameInfoAt = 0;
        int bankCount;
        int lives;
        int deathCounter;
       
        int noStack = 0;
        int[] lastDirection;
        int[] counter;
        int[] theStack;
        bool[,] card;
        int[] playCardSuit;
        int[] playCardNumber;
        float[] mTileOffset;
        float[] camOffSet;
        /// <summary>
        /// Indexed by player slot. Each entry holds the pad number, 1 to 4, that owns the slot and
        /// picks the guide image gImage[gNum[slot]]; an entry still at 0 shows guide0.
        /// </summary>
        int[] gNum;
        /// <summary>
        /// Drops by one on each Update until it rests at zero.
        /// </summary>
        int cooldown;
        int[] direction;
        /// <summary>
        /// Frames of rumble left on up1. While it is positive both motors run at viPow1; at zero
        /// Update switches vibration off on every frame.
        /// </summary>
        int vibe1 = 0;
        float viPow1 = 0.0f;
        int[,] cell;
        int[,] duration;
        bool bonusPresent;
        GameObject[] mPlayer;
       
        GameInfo[] gameInfo;
     
        /// <summary>
        /// Current and previous pad states. Keeping both lets input be acted on only on the frame a
        /// button goes from released to pressed.
        /// </summary>
        GamePadState oldGp, nowGp;
        GamePadState oldGp2, nowGp2;
        GamePadState oldGp3, nowGp3;
        GamePadState oldGp4, nowGp4;
      
        Random random;
        SpriteFont font;
        SpriteFont bigFont;
        SoundEffect[] sfxSource;
        SoundEffectInstance[,] sfxInstance;
        Song gameMusic;
        int[] sfxIndex;

        /// <summary>
        /// Only creates the device manager and sets the content root; display setup and loading
        /// wait for Initialize.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        
        protected override void Initialize()
        {
            // Guide.IsVisible, Guide.IsTrialMode and Gamer.SignedInGamers, used for pausing, trial
            // mode and purchase prompts, need gamer services running, which this component
            // provides.
            Components.Add(new GamerServicesComponent(this));
            graphics.PreferredBackBufferHeight = 720;
            graphics.PreferredBackBufferWidth = 1280;
            graphics.IsFullScreen = true;
            graphics.ApplyChanges();
            MediaPlayer.Volume = 0.6f;
            MediaPlayer.IsRepeating = true;
            random = new Random();
            
            // Five sound sources, each with 25 instance slots and one sfxIndex entry; StopSFX is
            // called for indices 0 to 4 whenever a game is left.
            sfxSource = new SoundEffect[5];
            sfxInstance = new SoundEffectInstance[5, 25];
            sfxIndex = new int[5];
            player = new GameObject();
            // Per-player arrays sized 5 are used with indices 1 to 4, matching player slot and pad
            // numbers.
            padIn = new bool[5];
            direction = new int[5];
            lastDirection = new int[5];
            // Each pool is filled with objects up front, so code that indexes any entry never
            // meets a null.
            enemies = new GameObject[200];
            for (int i = 0; i < 200; i++)
            {
                enemies[i] = new GameObject();
            }
            pBullet = new GameObject[51];
            for (int i = 0; i < 51; i++)
            {
                pBullet[i] = new GameObject();
            }
            up1 = PlayerIndex.One;
            eBullet = new GameObject[100];
            for (int i = 0; i < 100; i++)
            {
                eBullet[i] = new GameObject();
            }
            star = new GameObject[50];
            for (int i = 0; i < 50; i++)
            {
                star[i] = new GameObject();
            }
            bang = new GameObject[50];
            for (int i = 0; i < 50; i++)
            {
                bang[i] = new GameObject();
            }
            collectables = new GameObject[20];
            for (int i = 0; i < 20; i++)
            {
                collectables[i] = new GameObject();
            }
            bricks = new GameObject[200];
            for (int i = 0; i < 200; i++)
            {
                bricks[i] = new GameObject();
                // Each brick keeps its own pool index in counter1.
                bricks[i].counter1 = i;
            }
            splatter = new GameObject[300];
            for (int i = 0; i < 300; i++)
            {
                splatter[i] = new GameObject();
                // ContentManager caches assets by name, so all 300 splatters share one texture
                // instance.
                splatter[i].sprite = Content.Load<Texture2D>("Game11//0_blood");
            }
            pauseScreen = Content.Load<Texture2D>("Global//0_pause");
            cell = new int[26, 19];
            duration = new int[26, 19];
            bridgeFloor = new bool[33,14];
            theStack = new int[200];
            // Holds 51 entries, of which drawGameSelect lists entries 1 to 10.
            gameInfo = new GameInfo[51];
            for (int i = 0; i < 51;i++ )
            {
                gameInfo[i] = new GameInfo();
            }
            mPlayer = new GameObject[5];
            camOffSet = new float[5];
            for (int i = 0; i < 5; i++)
            {
                mPlayer[i] = new GameObject();
                camOffSet[i] = 0.0f;
            }
            mTileOffset = new float[5];
            counter = new int[5];
            card = new bool[5,14];
            playCardSuit = new int[6];
            playCardNumber = new int[6];
            tBank = new Texture2D[MAXINTBANK];
            initGameInfo();
            gImage = new Texture2D[5];
            gNum = new int[5];
            // Guide images are indexed by pad number, and guide0 covers a slot whose gNum is still
            // 0.
            gImage[0] = Content.Load<Texture2D>("Global//guide0");
            gImage[1] = Content.Load<Texture2D>("Global//guide1");
            gImage[2] = Content.Load<Texture2D>("Global//guide2");
            gImage[3] = Content.Load<Texture2D>("Global//guide3");
            gImage[4] = Content.Load<Texture2D>("Global//guide4");
            trisplash = Content.Load<Texture2D>("Global//trisplash");
            xboxLThumb = Content.Load<Texture2D>("Global//xboxControllerLeftThumbstick");
            xboxAButton = Content.Load<Texture2D>("Global//xboxControllerButtonA");
            xboxXButton= Content.Load<Texture2D>("Global//xboxControllerButtonX");
            xboxDPad = Content.Load<Texture2D>("Global//xboxControllerDPad");
            xboxRThumb = Content.Load<Texture2D>("Global//xboxControllerRightThumbstick");
            xboxRTrig = Content.Load<Texture2D>("Global//xboxControllerRightTrigger");
            xboxLTrig = Content.Load<Texture2D>("Global//xboxControllerLeftTrigger");
            xboxYButton = Content.Load<Texture2D>("Global//xboxControllerButtonY");
            // base.Initialize calls LoadContent, so spriteBatch, border and the fonts are created
            // after the textures loaded above.
            base.Initialize();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            border = Content.Load<Texture2D>("Global//border");
            noTex = Content.Load<Texture2D>("Game1//star");
            font = Content.Load<SpriteFont>("Global//SpriteFont1");
            bigFont = Content.Load<SpriteFont>("Global//BigFont");
        }
        protected override void UnloadContent()
        {
        }
        /// <summary>
        /// Each frame updates rumble and cooldown first, then runs the section blocks in the order
        /// 5, 4, 3, 2, 1, each of which can hand over to a later one in the same frame.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            if (vibe1 < 1)
            {
                GamePad.SetVibration(up1, 0.0f, 0.0f);
            }
            else
            {
                vibe1--;
                GamePad.SetVibration(up1, viPow1, viPow1);
            }
            if (cooldown > 0)
            {
                cooldown--;
            }
            // Input on the Start screen is ignored while the system guide is open. Because padIn 1
            // to 4 is cleared on every frame here, a pad is marked joined only when it presses
            // Start on this screen. Pads are read in order One to Four, so if several press Start
            // in the same frame, the last one read takes up1 and gNum[1].
            if (theSection == 5 && !Guide.IsVisible)
            {
                for (int i = 1; i < 5; i++)
                {
                    padIn[i] = false;
                }
                // Back on pad One exits the program whichever pad is the main one.
                if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                {
                    this.Exit();
                }
                nowGp = GamePad.GetState(PlayerIndex.One);
                if (nowGp.Buttons.Start == ButtonState.Pressed)
                {
                    up1 = PlayerIndex.One;
                    padIn[1] = true;
                    gNum[1] = 1;
                    theSection = 4;
                    sectCD = 999;
                }
                nowGp = GamePad.GetState(PlayerIndex.Two);
                if (nowGp.Buttons.Start == ButtonState.Pressed)
                {
                    up1 = PlayerIndex.Two;
                    padIn[2] = true;
                    gNum[1] = 2;
                    theSection = 4;
                    sectCD = 999;
                }
                nowGp = GamePad.GetState(PlayerIndex.Three);
                if (nowGp.Buttons.Start == ButtonState.Pressed)
                {
                    up1 = PlayerIndex.Three;
                    padIn[3] = true;
                    gNum[1] = 3;
                    theSection = 4;
                    sectCD = 999;
                }
                nowGp = GamePad.GetState(PlayerIndex.Four);
                if (nowGp.Buttons.Start == ButtonState.Pressed)
                {
                    up1 = PlayerIndex.Four;
                    padIn[4] = true;
                    gNum[1] = 4;
                    theSection = 4;
                    sectCD = 999;
                }
            }
            if (theSection == 4 && !Guide.IsVisible)
            {
                updateGameSelection();
            }
            // Runs once. It loads the logo and banner and switches to section 2, whose block below
            // starts counting in this same frame.
            if (theSection == 3)
            {
                
                tile = Content.Load<Texture2D>("Global//bodLogo");
                banner = Content.Load<Texture2D>("Global//mainBanner");
                theSection = 2;
            }
            // Example: sectCD starts at 200, so the logo stays for 200 Updates. Section 5 then
            // takes over on the next frame, because its block comes earlier in Update.
            if (theSection == 2)
            {
                
                sectCD--;
                if (sectCD <= 0)
                {
                    theSection = 5;
                }
            }
            if (theSection == 1)
            {
                // Loading waits for sectCD to reach zero; after that, updateLoading runs on each
                // frame while the state is still loading.
                if (gameState == GameRunning.GS_LOADING)
                {
                    sectCD--;
                    if (sectCD <= 0)
                    {
                        updateLoading();
                    }
                }
                if (gameState == GameRunning.GS_GAMERUNNING)//game
                {
                    // Pause is forced when the main pad disconnects or the guide opens. Because
                    // the checks below are separate ifs, updatePause also runs in that same frame.
                    if ((GamePad.GetState(up1).IsConnected == false)||(Guide.IsVisible))
                    {
                        paused = true;
                    }
                    if (paused == false)
                    {
                        updatePlaying();
                    }
                    if (paused == true)
                    {
                        updatePause();
                    }
                    // Checked after the frame's play update. Trial play ends when trialCounter
                    // reaches 100, and the trial splash then shows for 300 frames counted by
                    // deathCounter.
                    if ((Guide.IsTrialMode) && (trialCounter >= 100.0f))
                    {
                        deathCounter = 300;
                        gameState = GameRunning.GS_TRIALUP;
                    }
                }//101
                if (gameState == GameRunning.GS_LOSTLIFE)
                {
                    updateLostLife();
                }
                if (gameState == GameRunning.GS_TITLESCREEN)
                {
                    updateTitleScreen();
                }
                if (gameState == GameRunning.GS_TITLESTARTSOLO)//title start
                {
                    updateTitleScreenStartSolo();
                }
                if (gameState == GameRunning.GS_NEXTLEVEL)//level init
                {
                    updateNextLevel();
                }
                if (gameState == GameRunning.GS_GAMEOVER)
                {
                    updateGameOver();
                }
                if (gameState == GameRunning.GS_PLAYERS)//players set choose
                {
                    updatePlayers();
                }
                // Once the splash has run out, this stops all five effect channels and the music
                // and returns to game selection, the same exit path that Back takes in
                // updatePause.
                if (gameState == GameRunning.GS_TRIALUP)
                {
                    deathCounter--;
                    if (deathCounter <= 0)
                    {
                        for (int i = 0; i < 5; i++)
                        {
                            StopSFX(i);
                        }
                        MediaPlayer.Stop();
                        paused = false;
                        sectCD = 999;
                        theSection = 4;
                    }
                }
                // Explosions animate in every section-1 state while not paused. counter1
                // alternates between 1 and 2 as the frame index, and counter2 is the remaining
                // lifetime. Example: with counter2 at 3, the entry goes to 2, 1, then 0 and is
                // freed on the third Update.
                if (paused == false)
                {
                    foreach (GameObject tb in bang)
                    {
                        if (tb.alive == true)
                        {
                            tb.counter1++;
                            if (tb.counter1 > 2)
                            {
                                tb.counter1 = 1;
                            }
                            tb.counter2--;
                            if (tb.counter2 < 1)
                            {
                                tb.alive = false;
                            }
                        }
                    }
                }
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Draws the current section, then the border over all of it, then the pause overlay last
        /// so that it sits on top.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            spriteBatch.Begin();
            if (theSection == 1)//game
            {
                if (gameState == GameRunning.GS_LOADING)
                {
                    CentreText(bigFont, "LOADING...", 320, 640, Color.White);
                }
                // Play, lost-life and game-over states share drawGame, so the playfield stays on
                // screen during those states.
                if ((gameState == GameRunning.GS_GAMERUNNING)||(gameState==GameRunning.GS_LOSTLIFE)||(gameState==GameRunning.GS_GAMEOVER))
                {
                    drawGame();
                }
                if (gameState == GameRunning.GS_TITLESCREEN)
                {
                    drawTitleScreen();
                }
                if (gameState == GameRunning.GS_NEXTLEVEL)
                {
                    drawLevelLoad();
                }
                if (gameState == GameRunning.GS_PLAYERS)
                {
                    drawPlayerSelect();
                }
                if (gameState == GameRunning.GS_TRIALUP)
                {
                    spriteBatch.Draw(trisplash, new Vector2(128, 72), Color.White);
                }
            }
            if (theSection == 2)
            {
                // Any exception from drawing the logo is swallowed so the rest of the frame still
                // draws.
                try
                {
                    spriteBatch.Draw(tile, new Vector2(320, 180), Color.White);
                }
                catch
                {
                }
            }
            if (theSection == 4)
            {
                drawGameSelect();
            }
            if (theSection==5)
            {
                try
                {
                    spriteBatch.Draw(banner, new Vector2(128, 72), Color.White);
                }
                catch
                {
                }
                CentreText(bigFont, "PRESS START ON MAIN CONTROL PAD", 280, 640, Color.PaleGoldenrod);
                CentreText(font, "This pad will be used for all menus and single player games.", 340, 640, Color.Goldenrod);
                CentreText(font, "To change main control pad return to this screen.", 370, 640, Color.Goldenrod);
                CentreText(font, "Press BACK to Exit to Dashboard", 400, 640, Color.Goldenrod);
                CentreText(font, "Visit us at www.gamestudio.example", 520, 640, Color.White);
            }
            spriteBatch.Draw(border, new Vector2(0, 0), Color.White);
            if (paused == true)
            {
                spriteBatch.Draw(pauseScreen, new Vector2(515, 160), Color.White);
            }
            spriteBatch.End();
            base.Draw(gameTime);
        }

        /// <summary>
        /// Start and Back act only on the frame they go from released to pressed. oldGp takes
        /// whatever nowGp last held, and nowGp is also written on other screens, so the first
        /// paused frame compares against that stored state.
        /// </summary>
        public void updatePause()
        {
            oldGp = nowGp;
            nowGp = GamePad.GetState(up1);
            if (nowGp.Buttons.Start == ButtonState.Pressed)
            {
                if (oldGp.Buttons.Start == ButtonState.Released)
                {
                    paused = false;
                }
            }
            // Back leaves the game for selection. It stops the five effect channels and the music
            // and clears paused so the overlay goes away.
            if (nowGp.Buttons.Back == ButtonState.Pressed)
            {
                if (oldGp.Buttons.Back == ButtonState.Released)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        StopSFX(i);
                    }
                    MediaPlayer.Stop();
                    paused = false;
                    sectCD = 999;
                    theSection = 4;
                }
            }
         
        }
        /// <summary>
        /// Join screen with one row per slot 1 to 4, spaced 90 pixels apart from y 290, each
        /// showing the guide image for the pad in that slot. Example: slot 2 is drawn at y 200 +
        /// 180 = 380.
        /// </summary>
        public void drawPlayerSelect()
        {
            spriteBatch.Draw(banner, new Vector2(128, 72), Color.White);
            for (int i = 1; i < 5; i++)
            {
                spriteBatch.DrawString(bigFont, "Player " + i, new Vector2(138, 200 + (i * 90)), Color.White);
                spriteBatch.Draw(gImage[gNum[i]], new Vector2(500, 200 + (i * 90)), Color.White);
                
                spriteBatch.Draw(xboxAButton, new Vector2(800, 290), Color.White);
                CentreText(bigFont, "JOIN GAME", 380, 840, Color.White);
                spriteBatch.Draw(xboxYButton, new Vector2(800, 470), Color.White);
                CentreText(bigFont, "START", 560, 840, Color.White);
            }
            // secondsLeft is the whole-second countdown shown before the game starts.
            spriteBatch.DrawString(bigFont, secondsLeft.ToString(), new Vector2(650, 430), Color.White);
        }
        /// <summary>
        /// Lists gameInfo entries 1 to 10 at 30-pixel steps and brightens the one at gameInfoAt.
        /// Example: gameInfoAt 3 draws that name at y 90 + 90 = 180 in the lighter colour.
        /// </summary>
        public void drawGameSelect()
        {
            for (int i = 1; i < 11; i++)
            {
                if (i!=gameInfoAt)
                {
                    spriteBatch.DrawString(font, gameInfo[i].name, new Vector2(140, 90+(i*30)), Color.Goldenrod);
                }
                if (i==gameInfoAt)
                {
                    spriteBatch.DrawString(font, gameInfo[i].name, new Vector2(140, 90 + (i * 30)), Color.LightGoldenrodYellow);
                }
            }
            // banner is scaled into a 512 by 96 rectangle here; any exception from drawing banner
            // or tile is swallowed.
            try
            {
                spriteBatch.Draw(banner, new Rectangle(600, 90, 512, 96), Color.White);
            }
            catch { }
            try
            {
                spriteBatch.Draw(tile, new Vector2(600,236), Color.White);
            }
            catch
            { }
            // Only maxPlayers values 1 and 4 print a label; any other value prints nothing.
            if (gameInfo[gameInfoAt].maxPlayers == 1)
            {
                CentreText(font, "1 PLAYER ONLY", 196, 856, Color.White);
            }
            if (gameInfo[gameInfoAt].maxPlayers == 4)
            {
                CentreText(font, "1 - 4 PLAYERS", 196, 856, Color.White);
            }
            spriteBatch.DrawString(bigFont, "MAIN CONTROL PAD ", new Vector2(138, 560), Color.White);
            spriteBatch.Draw(gImage[gNum[1]], new Vector2(530, 560), Color.White);

            // In trial mode the purchase hint depends on the profile signed in on the main pad. A
            // null entry means no profile is signed in, and a profile without purchase privileges
            // gets the same sign-in message.
            if (Guide.IsTrialMode)
            {
                spriteBatch.DrawString(font, "TRIAL MODE ACTIVE", new Vector2(620, 520), Color.White);
                SignedInGamer curGamer = Gamer.SignedInGamers[up1];
                if (curGamer != null)
                {
                    if (curGamer.Privileges.AllowPurchaseContent)
                    {
                        spriteBatch.DrawString(font, "Press Y on main control", new Vector2(620, 540), Color.White);
                        spriteBatch.DrawString(font, "pad to purchase.", new Vector2(620, 560), Color.White);
                    }
                    if (!curGamer.Privileges.AllowPurchaseContent)
                    {
                        spriteBatch.DrawString(font, "Main Control Pad needs an x-box", new Vector2(620, 540), Color.White);
                        spriteBatch.DrawString(font, "live enabled account signed in", new Vector2(620, 560), Color.White);
                        spriteBatch.DrawString(font, "to purchase full game.", new Vector2(620, 580), Color.White);
                    }
                }
                if (curGamer == null)
                {
                    spriteBatch.DrawString(font, "Main Control Pad needs an x-box", new Vector2(620, 540), Color.White);
                    spriteBatch.DrawString(font, "live enabled account signed in", new Vector2(620, 560), Color.White);
                    spriteBatch.DrawString(font, "to purchase full game.", new Vector2(620, 580), Color.White);
                }
            }
        }
        /// <summary>
        /// Runs the join screen. secondFrames counts frames from 59 down to 0, and each wrap takes
        /// one second off secondsLeft. When secondsLeft goes below zero, the joined players are set
        /// up and play starts.
        /// </summary>
        public void updatePlayers()
        {
            secondFrames--;
            if (secondFrames < 0)
            {
                secondFrames = 59;
                secondsLeft--;
                if (secondsLeft < 0)
                {
                    // updateSetPlayers already sets the running state for its three games; the
                    // assignment below covers any other game as well.
                    updateSetPlayers();
                    // Game 2 reuses secondsLeft and secondFrames as its own in-game clock, starting
                    // from 100.
                    if (gamePlaying == GameRunning.GREEDY_WORM)
                    {
                        secondsLeft = 100;
                        secondFrames = 0;
                    }
                    gameState = GameRunning.GS_GAMERUNNING;
                }
            }
            // All four pads are read on every frame and checked in order One to Four, so when two
            // pads press A together the lower-numbered pad gets the lower slot. Example: with
            // numPlayers at 1, pad 3 pressing A makes numPlayers 2 and gNum[2] 3.
            nowGp = GamePad.GetState(PlayerIndex.One);
            nowGp2 = GamePad.GetState(PlayerIndex.Two);
            nowGp3 = GamePad.GetState(PlayerIndex.Three);
            nowGp4 = GamePad.GetState(PlayerIndex.Four);
            // updatePlayerCheck keeps a held A from joining the same pad again on later frames.
            if ((nowGp.Buttons.A == ButtonState.Pressed) && (updatePlayerCheck(1)))
            {
                numPlayers++;
                padIn[1] = true;
                gNum[numPlayers] = 1;
            }
            if ((nowGp2.Buttons.A == ButtonState.Pressed) && (updatePlayerCheck(2)))
            {
                numPlayers++;
                padIn[2] = true;
                gNum[numPlayers] = 2;
            }
            if ((nowGp3.Buttons.A == ButtonState.Pressed) && (updatePlayerCheck(3)))
            {
                numPlayers++;
                padIn[3] = true;
                gNum[numPlayers] = 3;
            }
            if ((nowGp4.Buttons.A == ButtonState.Pressed) && (updatePlayerCheck(4)))
            {
                numPlayers++;
                padIn[4] = true;
                gNum[numPlayers] = 4;
            }
            // Y from any joined pad zeroes both counters. On the next frame secondFrames goes below
            // zero and secondsLeft goes to -1, so the game starts at once.
            if (gameState == GameRunning.GS_PLAYERS)
            {
                // The enclosing state check skips these Y tests once the countdown above has
                // already switched to play in this call.
                if ((nowGp.Buttons.Y == ButtonState.Pressed) && (padIn[1]))
                {
                    secondsLeft = 0;
                    secondFrames = 0;
                }
                if ((nowGp2.Buttons.Y == ButtonState.Pressed) && (padIn[2]))
                {
                    secondsLeft = 0;
                    secondFrames = 0;
                }
                if ((nowGp3.Buttons.Y == ButtonState.Pressed) && (padIn[3]))
                {
                    secondsLeft = 0;
                    secondFrames = 0;
                }
                if ((nowGp4.Buttons.Y== ButtonState.Pressed) && (padIn[4]))
                {
                    secondsLeft = 0;
                    secondFrames = 0;
                }
            }
        }
        /// <summary>
        /// Returns true only when the pad has not joined yet; pNumber is a pad number from 1 to 4.
        /// </summary>
        public bool updatePlayerCheck(int pNumber)
        {
            if (padIn[pNumber] == true)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Maps pad numbers 2 to 4 to their PlayerIndex. Any other value, including 1 and the 0 of
        /// an unfilled slot, gives PlayerIndex.One.
        /// </summary>
        public PlayerIndex setIndex(int aPlayer)
        {
            if (aPlayer == 2)
            {
                return PlayerIndex.Two;
            }
            if (aPlayer == 3)
            {
                return PlayerIndex.Three;
            }
            if (aPlayer == 4)
            {
                return PlayerIndex.Four;
            }
            return PlayerIndex.One;
        }
        /// <summary>
        /// Applies the joined count to the chosen game. Slots 2 to 4 get their pads only up to
        /// numPlayers, so with one player up2 to up4 keep their earlier values, and up1 stays the
        /// main pad. Any game other than these three is left unchanged here.
        /// </summary>
        public void updateSetPlayers()
        {
            // Earth-defence players are mPlayer 1 to 4. Example: numPlayers 2 makes mPlayer[1] and
            // mPlayer[2] alive and leaves 3 and 4 not alive.
            if (gamePlaying == GameRunning.ETMD_EARTHDEFENCE)
            {
                for (int i = 1; i < 5; i++)
                {
                    mPlayer[i].alive = false;
                }
                for (int i = 1; i <= numPlayers;i++ )
                {
                    mPlayer[i].alive = true;
                }
                if (numPlayers >= 2)
                {
                    up2 = setIndex(gNum[2]);
                }
                if (numPlayers >= 3)
                {
                    up3 = setIndex(gNum[3]);
                }
                if (numPlayers == 4)
                {
                    up4 = setIndex(gNum[4]);
                }
                gameState = GameRunning.GS_GAMERUNNING;
            }
            // Worms are enemies 0 to 3, counted from zero unlike mPlayer. Example: with numPlayers
            // 3, enemies 0 to 2 are human and enemies[3] is computer-controlled.
            if (gamePlaying == GameRunning.GREEDY_WORM)
            {
                for (int i = 0; i < 4; i++)
                {
                    enemies[i].cpu = true;
                }
                for (int i = 0; i < numPlayers; i++)
                {
                    enemies[i].cpu = false;
                }
                if (numPlayers >= 2)
                {
                    up2 = setIndex(gNum[2]);
                }
                if (numPlayers >= 3)
                {
                    up3 = setIndex(gNum[3]);
                }
                if (numPlayers == 4)
                {
                    up4 = setIndex(gNum[4]);
                }
                gameState = GameRunning.GS_GAMERUNNING;
            }
            // Follows the same pattern on mPlayer 1 to 4, but slots that did not join are marked
            // computer-controlled rather than set not alive.
            if (gamePlaying == GameRunning.HUNGRY_HUNGRY_TOILET)
            {
                for (int i = 1; i < 5; i++)
                {
                    mPlayer[i].cpu = true;
                }
                for (int i = 1; i <= numPlayers; i++)
                {
                    mPlayer[i].cpu = false;
                }
                if (numPlayers >= 2)
                {
                    up2 = setIndex(gNum[2]);
                }
                if (numPlayers >= 3)
                {
                    up3 = setIndex(gNum[3]);
                }
                if (numPlayers == 4)
                {
                    up4 = setIndex(gNum[4]);
                }
                gameState = GameRunning.GS_GAMERUNNING;
            }
        }

    }
}
