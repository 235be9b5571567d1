/*
 * Starts the game and loads its assets. The constructor creates the graphics manager and two extra
 * content managers. Initialize then loads the font, the disclaimer text, the four player slots and
 * the intro video, and base.Initialize leads into LoadGraphicsContent. That method fixes a
 * 1280x720 back buffer, derives the title-safe view, the floor and the camera matrices, then
 * starts LoadResources on a background thread, which builds both audio engines and the shared
 * assets and finally sets resourceLoadDone. LoadingGameAssets, which NewThread starts on a thread
 * of its own, reloads character content for each active player, places them and sets
 * threadLoadDone.
 */
#region Using Statements
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
#endregion

namespace WindowsGame1
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        #region Declarations
        public const float NORMAL_GRAVITY = 2.1f;
        private const int blue = 0;
        public static CustomGraphicsDeviceManager graphics;
        public static ContentManager content;
        /// <summary>
        /// Separate from content so that LoadingGameAssets can unload every character asset at once
        /// without dropping shared assets such as sounds and menu textures.
        /// </summary>
        public static ContentManager charContent;
        IAsyncResult storageResult,keyboardResult;
        /// <summary>
        /// myThread is assigned the LoadResources thread in LoadGraphicsContent. myThread2 is
        /// created there for LoadingGameAssets but is not started in this class.
        /// </summary>
        public static Thread myThread,myThread2;
        public SignedInGamer signedInPlayer;
        public Video myVideo;
        public VideoPlayer myVideoPlayer;
        StorageDevice device;
        /// <summary>
        /// Volatile because a flag like this can be written on one thread and read on another, and
        /// volatile keeps the read from using a stale cached value.
        /// </summary>
        public volatile bool videoStarted = false;

        public List<string> UnlockedList = new List<string>();
        bool GameSaveRequested = false;
        bool GuideTaskDone = false;
        public String gamerTAG = "PLR";
        public String myString = "PLR";
        bool trial = false;
        bool marketPlaceDone = true;
        bool HowToPlay = false;
        bool ShowMoves = false;
        int StartPressedPlayerNum = 0;
        double TimeOutLimit = 15000;
        double timeoutCount = 0;
        bool timeOut = false;
        bool timeOn = false;
        public GamePadState PrevGamePadState;
         public control pstate ;
        public static GameTime gt;
        public static int foreX, foreY;
        public int screenwidth,screenheight;
        public int ScrollHeight,ScrollWidth;

        public static Camera playCamera;
        public Camera displayCamera;
        public Rectangle view;
        public Viewport gameCam;
        public static Rectangle totalview;
        public Viewport normalCam;
        public Rectangle gameCamera;

        public static Viewport mainViewport;

        public static Matrix projectionMatrix;
        public static Matrix worldMatrix;
        public static Matrix viewMatrix;

        public static Quad quad;
        public static BasicEffect quadEffect;
        public static VertexDeclaration quadVertexDec1;

        public static RenderTarget2D Virtual_Text;
        public static BasicEffect sFX;

        

        public static int playerSUPER_Index;
        public static string bg_name;
        public PlayerIndex winner;
        public int veryFirst;
        public menu m1, pause_menu;

        AudioEngine m_AudioEngine;
        WaveBank m_WaveBank;
        SoundBank m_SoundBank;

        public static AudioEngine AEngine;
        public static WaveBank WBank;
        public static SoundBank SBank;

        Cue logoCue = null, startscreenCue = null, gmusic=null,emusic=null;
        sounds game_sounds = new sounds();
        public static Cue comboHit, ready;
        public Cue fight;
        public static Cue menu_Selection,selected,exitMenu,hitChar,slashCue, airSoundCue,superCue;


        public static SoundEffect rushFX, comboHitFX,scomboHitFX,hitCharSFX,slashSFX,blockSoundFX,bubblesSoundFX;
        public static SoundEffectInstance myLevelSoundFX;

        public static SoundEffectInstance myBlockingSoundFX;

        

        public static SoundEffect shrinkSFX, growSFX,bigStepsSFX;
        public static SoundEffectInstance mybigStepsSoundFX;
        
        SpriteBatch TitleBatch;
        SpriteBatch ForegroundBatch;
        SpriteBatch PlaygroundBatch;
        SpriteBatch BackgroundBatch;

        Texture2D bgImage,bgFloor, foreground, titleimage;
        public static Texture2D comboSFX;
        public static Texture2D backdrop;
        Texture2D logoimage,pausedimage,selectscreen,gameinfo,starsImage;
        public static Texture2D hitFXTexture,bubblesFXTexture;
        public string sound_path = "Content\\sounds\\";
        public string background_path = "Content\\backgrounds\\";
        public bool AskAgain = false;
        /// <summary>
        /// Loading progress. LoadAllCharacters raises it on the resource thread, about 7.27 per
        /// character.
        /// </summary>
        public float dataPercent=0;

        public static Texture2D A_Button, B_Button, X_Button;
        public static Texture2D Scrolling;
        public Texture2D ending;
        public Texture2D[] d_elements;

        player player1 = new player(PlayerIndex.One);
        player player2 = new player(PlayerIndex.Two);
        player player3 = new player(PlayerIndex.Three);
        player player4 = new player(PlayerIndex.Four);

        public List<listMenu> myOptionsMenu = new List<listMenu>();
        public List<listMenu> myStartMenu = new List<listMenu>();

        public static SpriteFont gamefont;
        Texture2D[] background = new Texture2D[10];

        public playerinfo gamedisplay = new playerinfo();
        public selectscreen s_screen = new selectscreen();

        public bool showController = false;
        public gtimer t1 = new gtimer(150);
        public gtimer victoryTimer = new gtimer(3000);

        public float gamespeed = 0.02f;
        public float defaultZ = 10;
        public string endingText="" ;
        public float creditPos = 0;

        public int bios_Pos = 0;
        public int oldPlayer = -1;
        public int newPlayer = 0;
        public int menuPosition = 0;
        public int startMenuPosition = 0;
        #endregion

        public bool wait = false;
        public bool askStorage = false,signIN=false,exitTrial=false;

        public bool creditsEnded = false;

        public Game1()
        {
            // A new ContentManager has an empty root directory, so assets loaded through content
            // and charContent are named with a leading "Content\\". Only base.Content gets the
            // "Content" root below, which is why "myFont" goes through base.Content.
            graphics = new CustomGraphicsDeviceManager(this);
            content = new ContentManager(Services);

            charContent = new ContentManager(Services);
            Content.RootDirectory = "Content";
            // The Guide calls, including SimulateTrialMode just below, rely on the gamer services
            // that this component provides.
            Components.Add(new GamerServicesComponent(this));
            Guide.SimulateTrialMode = false;
        }

            
       
        #region Initialization

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        
        protected override void Initialize()
        {
            gamefont = base.Content.Load<SpriteFont>("myFont");
            // Reads the disclaimer into endingText. If the read fails, DoOpenFile returns its own
            // failure text or an empty string instead of throwing.
            endingText = DoOpenFile(StorageContainer.TitleLocation + "\\Content\\text\\disclaimer.txt");
            gameBeatList.cleared = new bool[11];
            timeOn = true;

            // Fills the shared gamers array with the four player objects. LoadingGameAssets and
            // the helpers work through this array by index.
            gamers[0] = player1;
            gamers[1] = player2;
            gamers[2] = player3;
            gamers[3] = player4;

            // Loaded through charContent, so the charContent.Unload at the start of
            // LoadingGameAssets also releases this video.
            myVideo = charContent.Load<Video>("Content\\graphics\\video\\introFMV");
            myVideoPlayer = new VideoPlayer();
            myVideoPlayer.IsLooped = false;

            // Set before base.Initialize, because base.Initialize calls LoadContent, which starts
            // the loader thread. The state is therefore Booting before any loading begins.
            Gstate = GameState.Booting;
            base.Initialize();
        }

        /// <summary>
        /// Appends eleven character names in a fixed order. Repeat calls add duplicates, since the
        /// list is never cleared here.
        /// </summary>
        protected void CreateArcadeRoster()
        {
            arcade_Roster.Add("bigguy");
            arcade_Roster.Add("stickgirl");
            arcade_Roster.Add("bilto");
            arcade_Roster.Add("lily");
            arcade_Roster.Add("guard");
            arcade_Roster.Add("stickman");
            arcade_Roster.Add("queeve");
            arcade_Roster.Add("j-maik-bot");
            arcade_Roster.Add("fosforo");
            arcade_Roster.Add("ant");
            arcade_Roster.Add("yaatom");
            
        }

        /// <summary>
        /// Runs on the resource thread from LoadResources. It steps through every character value
        /// and picks a per-character scale; values without a case keep a scale of 1.
        /// </summary>
        protected void LoadAllCharacters()
        {
            try
            {
                // Covers every character, 0 through yaatom.
                for (int b = 0; b<= (int)characters.yaatom;b++)
                {
                    
                     
                    
                    float scale = 1;

                    switch(b)
                    {
                        case (int)characters.bigguy:
                                scale = .8f;
                        break;
                        case (int)characters.jmaikbot:
                                scale = 1.1f;
                        break;
                        case (int)characters.ant:
                        break;
                        case (int) characters.fosforo:
                            scale = .85f;
                        break;
                        case (int)characters.lily:
                            scale = .9f;
                        break;
                        case (int)characters.stickgirl:
                            scale = 1f;
                        break;
                        case (int)characters.yaatom:
                            scale = 1f;
                        break;
                        case (int)characters.bilto:
                            scale = 0.83f;
                        break;
                        case (int)characters.guard:
                            scale = 1.2f;
                        break;
                        case (int)characters.queeve:
                            scale = 1.1f;
                            break;
                    }

                    
                    // Each pass adds about 7.27 to the progress value. Eleven passes would add 80.
                    dataPercent += 7.2727275f;

                }

                

                // Signals completion. LoadingGameAssets sets the same flag.
                threadLoadDone = true;
            }
            catch (Exception e)
            {

                throw e;
            }

        }

        public void LoadingGameAssets()
        {
            
                try
                {

                    // Releases all assets previously loaded through charContent (earlier
                    // characters, platforms, the intro video) before the active players' textures
                    // are reloaded below.
                    charContent.Unload();

                    matchTimer.Reset();
                    // PlayMusic starts the selection music only if the cue is not playing, so the
                    // repeated calls in this method don't restart a track that is already running.
                    PlayMusic(ref smusic, "selmusic");

                    
                    bubblesFXTexture = content.Load<Texture2D>("Content\\graphics\\fx\\bubbles\\bubbles");

                    
                    gamefont = base.Content.Load<SpriteFont>("myFont");



                    // Bounds start one full level width to the left and reach the level floor, so
                    // they cover more than the visible total area.
                    p1.SetBounds(new Rectangle(-totalview.Width, totalview.Height, totalview.Width, (int)Game1.level_floor));

                    titleimage = content.Load<Texture2D>("Content\\backgrounds\\blue");

                    

                    ready = SBank.GetCue("ready");

                    

                     startMenuPosition = 0;
                     


                    // Only active players are loaded and placed. Inactive slots keep their
                    // previous state.
                    for(int i=0;i<gamers.Length;i++)
                        if (gamers[i].active)
                        {
                            PlayMusic(ref smusic, "selmusic");
                            // In Single and TeamVS games, an AI-controlled yaatom gets 200 health.
                            // At GameDifficulty 8 its PTIME_RATE is also set to 0.05.
                            if ((Gtype == GameType.Single || Gtype == GameType.TeamVS))
                                if ((gamers[i].character.ToLower().Equals("yaatom"))&& gamers[i].AI )
                                        {
                                            gamers[i].health  = 200;
                                            if (GameDifficulty == 8)
                                                    gamers[i].PTIME_RATE = 0.05f; }
                                
                            // Character textures go into charContent, so the next
                            // charContent.Unload releases them again.
                            gamers[i].LoadTextures(graphics.GraphicsDevice, ref charContent);

                            PlayMusic(ref smusic, "selmusic");
                            gamers[i].SetBounds(totalview.Width, totalview.Height+totalview.Height /2);

                            gamers[i].comboOn = false;
                            int dir;
                            // Even slots face direction 1 and odd slots face -1, so players 1 and
                            // 3 face the opposite way from players 2 and 4.
                            if (i % 2 == 0) dir = 1; else dir = -1;
                            
                            gamers[i].touching_ground = false;

                            // Spreads players evenly across the level width. For example, with a
                            // width of 3000 and num_playing 2, slot 0 lands at 3000/3*1 = 1000 and
                            // slot 1 at 2000, each minus its scaleX. The vertical start is half
                            // the view height.
                            gamers[i].SetPos(totalview.Width / (num_playing + 1) * (i + 1) - (int)gamers[i].scaleX, (view.Height / 2), dir);

                            gamers[i].ClearAI();

                            // With EASY_MODE equal to 1 the input timer is set to 1000; otherwise
                            // it is set to 200.
                            if (EASY_MODE == 1) gamers[i].input_timer.SetTimer(1000);
                            else gamers[i].input_timer.SetTimer(200);


                        }

                    // In practice mode every bot takes its AI setting from the practice_AI_ON
                    // toggle in the pause menu.
                    if (Gtype == GameType.Practice)
                    {
                        foreach (player i in Bots)
                            i.AI = practice_AI_ON;
                    }
				
                    // The hit effect size becomes 400 and its alpha 0.5.
                    hitTSize = 100 * 4;
                    hitAlpha = .5f;
                    
                    STARSON = false;
                    SuperON = false;
                    SuperComboON = false;
                    //SETUP THE DISPLAY AREA OF INFO FOR PLAYERS

                    gamedisplay.Load(ref content, ref gamers);
                    gamedisplay.CreateDisplayArea(gamers.Length, view);
                    // The foreground moves at half the camera's offset from its center, which
                    // gives a parallax effect. For example, a camera 200 to the right of center
                    // shifts foreX by 100 from totalview.Width/2 - 150.
                    foreX = (int)((totalview.Width / 2 - 150) + ((playCamera.myCamera.X - playCamera.cameraCenter.X) * .5));
                    foreY = (int)(-300 + ((playCamera.myCamera.Y - playCamera.cameraCenter.Y) * .5));
                    LoadBackground();
                    // Platform size is a fixed fraction of the level area. For a 1280x720 area the
                    // fractions give 300 x 30.
                    p1.CreatePlatforms(bg_name, ref charContent, new Rectangle(0, 0, (int)(totalview.Width * .234375f), (int)(totalview.Height * .041666667)), Game1.platformNumber, (int)platformSeed, (int)platformOffset);
                    threadLoadDone = true;
                }
                catch (Exception e)
                {
                    throw e;
                }
            

            
        }
       

        public void NewThread()
        { Thread myThread = new Thread(LoadingGameAssets); myThread.Start(); }

        protected void AnimateLoading()
        {
            try
            {
                
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion
        #region Graphics stuff

        /// <summary>
        /// Checks each supported display mode, and for every 1280x720 one writes its format, size
        /// and refresh rate into the presentation parameters in full-screen mode. If several such
        /// modes exist, the last one enumerated decides the values.
        /// </summary>
        private void graphics_PreparingDeviceSettings(object sender, PreparingDeviceSettingsEventArgs e)
        {
            DisplayMode firstMode;

            foreach (DisplayMode mode in GraphicsAdapter.DefaultAdapter.SupportedDisplayModes)
            {
                firstMode = mode;

                if (mode.Width == 1280 && mode.Height == 720)
                {
                    e.GraphicsDeviceInformation.PresentationParameters.BackBufferFormat = firstMode.Format;
                    e.GraphicsDeviceInformation.PresentationParameters.BackBufferHeight = firstMode.Height;
                    e.GraphicsDeviceInformation.PresentationParameters.BackBufferWidth = firstMode.Width;
                    e.GraphicsDeviceInformation.PresentationParameters.FullScreenRefreshRateInHz = firstMode.RefreshRate;
                    e.GraphicsDeviceInformation.PresentationParameters.IsFullScreen = true;
                    graphics.SynchronizeWithVerticalRetrace = false;
                    graphics.PreferMultiSampling = true;
                    graphics.ApplyChanges();
                }
            }
        }


        protected override void LoadContent() { LoadGraphicsContent(true); }

        protected void LoadGraphicsContent(bool loadAllContent)
        {


            if (loadAllContent)
            {
                // Fixes the back buffer at 1280x720. screenwidth and screenheight are read back
                // from these preferred values rather than from the device.
                graphics.PreferredBackBufferWidth = 1280;
                graphics.PreferredBackBufferHeight = 720;

                graphics.ApplyChanges();
                screenwidth = graphics.PreferredBackBufferWidth;
                screenheight = graphics.PreferredBackBufferHeight;

                // With a variable time step, Update runs once per frame. Per-call movement such as
                // ManualCameraMove therefore depends on the frame rate.
                IsFixedTimeStep = false;
                

                TitleBatch = new SpriteBatch(graphics.GraphicsDevice);
                
                
                ForegroundBatch = new SpriteBatch(graphics.GraphicsDevice);
                PlaygroundBatch = new SpriteBatch(graphics.GraphicsDevice);
                BackgroundBatch = new SpriteBatch(graphics.GraphicsDevice);

                // Font scale relative to an 800-pixel-wide reference, divided by 6. At 1280 wide
                // this gives 1280/800/6 ≈ 0.267.
                gameFontSize = graphics.PreferredBackBufferWidth / 800f / 6;




                // Uses 85% of the viewport, which is about 1088x612 on a 1280x720 device, with a
                // margin of about 96 by 54 (float truncation can trim a pixel).
                view = GetTitleSafeArea(.85f);

                // The floor lies at twice the bottom of the safe view, about 2 x 666 = 1332 with
                // the values above.
                level_floor = view.Bottom* 2;

                

                totalview = SetTotalArea(view);
                gameCamera = view;
                // The totalview kept from here on is sized from biggestWidth and biggestHeight.
                // The camera below and the player placement in LoadingGameAssets both use it.
                totalview = new Rectangle(0, 0, (int)biggestWidth, (int)biggestHeight);
                normalCam = graphics.GraphicsDevice.Viewport;
                worldMatrix = Matrix.Identity;
                viewMatrix = Matrix.CreateLookAt(new Vector3(0.0f, 0.0f, defaultZ), Vector3.Zero, Vector3.Up);
                // The matrices and the camera are built before the loader thread starts, because
                // LoadResources copies worldMatrix, viewMatrix and projectionMatrix into its
                // effects.
                projectionMatrix = Matrix.CreatePerspective(graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight, closest_zoom, 2000.0f);
                playCamera = new Camera(graphics.GraphicsDevice.Viewport, totalview, new Rectangle(0, 0, screenwidth, screenheight));

                myThread = new System.Threading.Thread(LoadResources);
                myThread2 = new System.Threading.Thread(LoadingGameAssets);
                // Only the resource thread is started here. Its completion is signalled by
                // resourceLoadDone at the end of LoadResources.
                myThread.Start();

            }
            
        }

        private void PreparingDeviceSettings(object sender, PreparingDeviceSettingsEventArgs e)
        {
            e.GraphicsDeviceInformation.PresentationParameters.EnableAutoDepthStencil = true;
        }

        private void LoadMainScreens()
        {

        }

        private void LoadGameElements()
        {
        }


        private void LoadSelectScreenObjs()
        {
            
        }

        private void LoadResources()
        {

            try
            {

                // The music engine and banks must exist before PlaySound or PlayMusic without a
                // bank argument runs, because those methods fetch cues from m_SoundBank.
                m_AudioEngine = new AudioEngine(sound_path + "bgm\\bgm1\\bgm.xgs");
                m_WaveBank = new WaveBank(m_AudioEngine, sound_path + "bgm\\bgm1\\Wave Bank.xwb");
                m_SoundBank = new SoundBank(m_AudioEngine, sound_path + "bgm\\bgm1\\Sound Bank.xsb");

                logoCue = m_SoundBank.GetCue("logo");
                startscreenCue = m_SoundBank.GetCue("startscreen");
                smusic = m_SoundBank.GetCue("selmusic");
                emusic = m_SoundBank.GetCue("load");



                // A second engine for sound effects. Its SoundBank is stored in the static SBank,
                // which LoadingGameAssets uses for the "ready" cue.
                AEngine = new AudioEngine("Content\\sounds\\fx\\sfx.xgs");
                WBank = new WaveBank(AEngine, "Content\\sounds\\fx\\Wave Bank.xwb");
                SBank = new SoundBank(AEngine, "Content\\sounds\\fx\\Sound Bank.xsb");

                ready = SBank.GetCue("ready");
                menu_Selection = SBank.GetCue("menu");
                selected = SBank.GetCue("selected");
                exitMenu = SBank.GetCue("exit");

                airSoundCue = SBank.GetCue("rush");
                superCue = SBank.GetCue("super");

                blockSoundFX = content.Load<SoundEffect>("Content\\sounds\\fx\\blocksound");
                bubblesSoundFX = content.Load<SoundEffect>("Content\\sounds\\fx\\bubbles");

                slashSFX = content.Load<SoundEffect>("Content\\sounds\\fx\\slash");

                hitCharSFX = content.Load<SoundEffect>("Content\\sounds\\fx\\hit");
                comboHitFX = content.Load<SoundEffect>("Content\\sounds\\fx\\comboHit");
                scomboHitFX = content.Load<SoundEffect>("Content\\sounds\\fx\\ScomboHit");

                growSFX = content.Load<SoundEffect>("Content\\sounds\\fx\\supers\\grow");
                shrinkSFX = content.Load<SoundEffect>("Content\\sounds\\fx\\supers\\shrink");
                bigStepsSFX = content.Load<SoundEffect>("Content\\sounds\\fx\\supers\\bigSteps");

                // Every selection slot starts at its own index: slot 0 selects 0, slot 1 selects
                // 1, and so on.
                for (int i = 0; i < player_selections.Length; i++)
                    player_selections[i] = i;

               
                CreateArcadeRoster();
                LoadTitle();

                pausedimage = content.Load<Texture2D>("Content\\graphics\\vs");

                GameSaveRequested = false;
                for (int i = 0; i <= (int)characters.yaatom; i++)
                {
                    String name = ((characters)(i)).ToString();
                    // The enum name jmaikbot cannot contain a hyphen, so it is mapped to the asset
                    // name "j-maik-bot" used on disk and in the arcade roster.
                    if (name == "jmaikbot") name = "j-maik-bot";
                    char_actions.Add(content.Load<Texture2D>("Content\\graphics\\action\\" + name));
                }

                // Runs on this same thread, so the loading progress advances before the effects
                // below are created.
                LoadAllCharacters();

                quad = new Quad(Vector3.Zero, Vector3.Backward, Vector3.Up, 1f, 1f);

                // Both effects share one world, view and projection setup and both use standard
                // alpha blending (source alpha, inverse source alpha) on the device's render
                // state.
                quadEffect = new BasicEffect(graphics.GraphicsDevice);
                sFX = new BasicEffect(graphics.GraphicsDevice);

                quadEffect.VertexColorEnabled = false;
                quadEffect.World = worldMatrix;
                quadEffect.View = viewMatrix;
                quadEffect.Projection = projectionMatrix;
                quadEffect.TextureEnabled = true;
                graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
                graphics.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
                graphics.GraphicsDevice.RenderState.DestinationBlend = Blend.InverseSourceAlpha;
                quadEffect.Alpha = 1.0f;

                //sfx stuff
                sFX.VertexColorEnabled = false;
                sFX.World = worldMatrix;
                sFX.View = viewMatrix;
                sFX.Projection = projectionMatrix;
                sFX.TextureEnabled = true;
                sFX.Texture = Game1.hitFXTexture;
                sFX.GraphicsDevice.RenderState.AlphaBlendEnable = true;
                sFX.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
                sFX.GraphicsDevice.RenderState.DestinationBlend = Blend.InverseSourceAlpha;
                sFX.Alpha = 1.0f;

                quadVertexDec1 = new VertexDeclaration(VertexPositionNormalTexture.VertexElements);

                // The flag is set last; the thread ends when this method returns.
                resourceLoadDone = true;


   
            }
            catch (Exception e)
            {

                throw e;
            }
      
        }

        /// <summary>
        /// Shrinks the viewport by percent and centers it. For example, percent 0.85 gives a border
        /// of 0.075 per side: X ≈ 0.075 x width, Y ≈ 0.075 x height, with size 0.85 x width by 0.85
        /// x height. The viewport's own X and Y are replaced rather than offset.
        /// </summary>
        protected Rectangle GetTitleSafeArea(float percent)
        {
            Rectangle retArea = new Rectangle(graphics.GraphicsDevice.Viewport.X, graphics.GraphicsDevice.Viewport.Y, graphics.GraphicsDevice.Viewport.Width, graphics.GraphicsDevice.Viewport.Height);
            float border = (1f - percent) / 2f;
            retArea.X = (int)(border * retArea.Width);
            retArea.Y = (int)(border * retArea.Height);
            retArea.Width = (int)(percent * retArea.Width);
            retArea.Height = (int)(percent * retArea.Height);
            return retArea;
        }
        
        protected override void UnloadContent() { UnloadGraphicsContent(true); }

        protected void UnloadGraphicsContent(bool unloadAllContent)
        {
            if (unloadAllContent)
            {
                // Only the shared content manager is unloaded here. charContent is released in
                // LoadingGameAssets.
                content.Unload();
                
            }
        }

        #endregion

        #region sound fx

        /// <summary>
        /// Acts as a toggle. If the cue is playing it stops at once and nothing new starts;
        /// otherwise a fresh cue is fetched from m_SoundBank and played, because an XACT cue cannot
        /// be replayed once it has played. The cue passed in must not be null.
        /// </summary>
        public void PlaySound(ref Cue cue, string sound)
        {

           
                if (cue.IsPlaying) cue.Stop(AudioStopOptions.Immediate);
                else
                {
                    cue = m_SoundBank.GetCue(sound);
                    cue.Play();
                }
             
            
        }


        /// <summary>
        /// Same toggle as the overload above, but the new cue comes from the bank passed in instead
        /// of m_SoundBank.
        /// </summary>
        public void PlaySound(ref Cue cue, string sound, ref SoundBank sbank)
        {


            if (cue.IsPlaying) cue.Stop(AudioStopOptions.Immediate);
            else
            {
                cue = sbank.GetCue(sound);
                cue.Play();
            }


        }

        /// <summary>
        /// Starts the track only when the cue is not playing, by fetching a new cue. When the cue
        /// is playing and paused it resumes; a cue that is playing normally is left alone.
        /// </summary>
        public void PlayMusic(ref Cue cue, string sound)
        {
            
                if (!cue.IsPlaying)
                {
                    cue = m_SoundBank.GetCue(sound);
                    cue.Play();
                }
                else if (cue.IsPaused) cue.Resume();
            
        }



        public void StopMusic(ref Cue cue, string sound)
        {
            if (cue.IsPlaying || cue.IsPaused) cue.Stop(AudioStopOptions.Immediate);
        }

        #endregion

        #region helper functions

        /// <summary>
        /// Returns the index of the active player with the highest health. Because the test is
        /// &gt;=, a tie goes to the later index. If no player is active, or every active player has
        /// negative health, the result is 0.
        /// </summary>
        public int PickWinner(ref player[] p)
        {
            int high = 0, maxhigh = 0, winnerIndex = 0;
            for (int i = 0; i < p.Length; i++)
                if (p[i].active)
                    if (p[i].health >= high)
                    {
                        high = p[i].health;
                        winnerIndex = i;
                    }


            return winnerIndex;
        }

        public void ManualCameraMove()
        {


            // Each call moves the view by a fixed step (1.5 on X or Y, 0.01 on Z) without scaling
            // by elapsed time. Post-multiplying applies the translation after the existing view
            // transform.
            if (player1.controller_state[(int)control.option1]) viewMatrix *= Matrix.CreateTranslation(0, 1.5f, 0);
            else if (player1.controller_state[(int)control.option2]) viewMatrix *= Matrix.CreateTranslation(0, -1.5f, 0);

            if (player1.controller_state[(int)control.scroll_left]) viewMatrix *= Matrix.CreateTranslation(-1.5f, 0, 0);
            else if (player1.controller_state[(int)control.scroll_right]) viewMatrix *= Matrix.CreateTranslation(1.5f, 0, 0);

            if (GamePad.GetState(PlayerIndex.One).ThumbSticks.Right.Y > 0)
                viewMatrix *= Matrix.CreateTranslation(0, 0, .01f);
            else if (GamePad.GetState(PlayerIndex.One).ThumbSticks.Right.Y < 0)
                viewMatrix *= Matrix.CreateTranslation(0, 0, -.01f);


        }


        /// <summary>
        /// Returns the file's lines, each ending in "\n". If the file is missing, line is set to
        /// the failure text, and the File.OpenText call that follows throws; the empty catch then
        /// swallows that exception, so the failure text is returned. Any other read error returns
        /// whatever was gathered before it.
        /// </summary>
        static string DoOpenFile(string fileN)
        {
            #region stream_reader

            string line = "";
            // The callers build Windows paths; System.IO elsewhere takes a backslash as part of a name.
            fileN = fileN.Replace('\\', Path.DirectorySeparatorChar);
            try
            {


                if (!File.Exists(fileN))
                {
                    Console.WriteLine("{0} does not exist.", fileN);
                    line = "FAILED TO READ FILE";

                }
                using (StreamReader sr = File.OpenText(fileN))
                {
                    string s = "";
                    while ((s = sr.ReadLine()) != null)
                    {
                        // Every line is also echoed to the console as it is read.
                        Console.WriteLine(s);
                        line += s + "\n";
                    }
                    Console.WriteLine("The end of the stream has been reached.");
                    sr.Close();
                }
            }
            catch (Exception e)
            {
            }

            return line;
            #endregion stream_reader
        }

        /// <summary>
        /// The filename is taken relative to the title's install directory. mode and access are
        /// passed straight to File.Open, and the caller owns and must dispose the returned stream.
        /// </summary>
        private static FileStream OpenTitleFile(string filename,FileMode mode, FileAccess access)
        {
            // Combine the base storage directory of the title with the filename
            string titlePath = System.IO.Path.Combine(StorageContainer.TitleLocation, filename);

            // Open the file and return it, allowing full access to the file
            return File.Open(titlePath, mode, access);
        }


        /// <summary>
        /// Clears each menu's contents, empties the list itself and resets both cursor positions,
        /// so a menu built afterwards starts at its first entry.
        /// </summary>
        public void DeleteMenu(ref List<listMenu> menuItemList)
        {

            foreach (listMenu menu in menuItemList)
                menu.Clear();

            menuItemList.Clear();

            menuPosition = 0;
            startMenuPosition = 0;
        }

        public void CreatePracticePauseMenu()
        {
            // Row spacing is the scaled font line height truncated to an int. With a scale of
            // about 0.267 and a line spacing of 30, each row is 8 pixels apart.
            int buffer = (int)(gameFontSize * gamefont.LineSpacing);
            listMenu temp = new listMenu();
            for (int i = 0; i < 6; i++)
            {
                string temp_t;
                switch (i)
                {
                    case 0:
                        temp_t = "Continue";
                        break;
                    case 1:
                        temp_t = "Move List";
                        break;
                    case 2:
                        temp_t = "Controller";
                        break;
                    case 3:
                        // The label shows the AI state at the moment the menu is built, so the
                        // menu has to be rebuilt for a change to practice_AI_ON to appear.
                        if (practice_AI_ON)
                            temp_t = "A.I.: ON";
                        else temp_t = "A.I.: OFF";
                        break;
                    case 4:
                        temp_t = "Selection";
                        break;
                    case 5:
                        temp_t = "Quit";
                        break;
                    default :
                        temp_t="Error";
                        break;
                }

                float selecSize = 2;

                // Each row is offset left of screen center by two scaled line heights. It starts
                // at half the view height plus 12.5% of the back-buffer height (90 at 720), then
                // moves down one buffer per entry.
                menu_element elem1 = new menu_element(i, (int)(graphics.PreferredBackBufferWidth / 2 - ((selecSize) * gamefont.LineSpacing * gameFontSize)), view.Height / 2 + (int)(graphics.PreferredBackBufferHeight * .125) + i * buffer, false, Color.White, Color.Gold, ref content, graphics.GraphicsDevice, true);
                elem1.SetText(temp_t);
                temp.Add(elem1);
            }

            // The six entries are added as one listMenu to myStartMenu. DeleteMenu on that list
            // removes them again.
            myStartMenu.Add(temp);

        }
        #endregion
        
    }
}
