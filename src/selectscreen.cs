/*
 * Runs a character and stage select screen on XNA. Load fills a twelve-slot character grid and
 * eleven stage previews with textures, cues and border colours. CreateDisplayArea then lays out
 * the grid and up to four player panels inside a rectangle, and Update and Display are called each
 * frame after that. Update reads each player's controller state to join, move a cursor, pick a
 * character and a colour, and mark ready; the first player to ready then picks a stage, players
 * and AI opponents are created, and the game state moves on. Counters and flags such as
 * number_Playing, players_Ready, first_Ready and selectBackground are shared by Update and Display
 * and cleared by Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace WindowsGame1
{
    public class selectscreen
    {
        /// <summary>
        /// Also the height of every SelectLabels source rectangle and the spacing between starting
        /// x positions when Update creates the players.
        /// </summary>
        const int edge_d = 100; //length of one side of a texture, selected in the atlas
        const int MAX_BGS = 11, MAX_SELECTABLE = 12; //if you add new characters or locaitons for them to battle, increase the current number. These determine the exact number of buttons to check for something
        const float SELECT_SIZE = 0.09f; //this can be used universally, characters are relative in the sprite atlas
        /// <summary>
        /// Equals the length of colorSelection; the clamp in Update uses the literal 7, the last
        /// index of that 8-entry array.
        /// </summary>
        const int MAX_SEL_COLOR = 8;
        /// <summary>
        /// Each bank is created only on the first Load and kept by later loads; the sound bank
        /// supplies the name cues stored in selectgrid.
        /// </summary>
        public AudioEngine m_AudioEngine;
        public WaveBank m_WaveBank;
        public SoundBank m_SoundBank;
        Texture2D box;
        Texture2D selected; //part of a sprite atlas, selected characters are marked with an orange box
        Texture2D SelectLabels; //sprite atlas for the select screen
        Texture2D[] backgrounds;
        static SpriteFont gamefont;
        /// <summary>
        /// Costume tints indexed by active_player.selColor; the first entry, White, is the starting
        /// choice and the usual AI opponent tint.
        /// </summary>
        Color[] colorSelection;
        /// <summary>
        /// t1 throttles input handling and blinking drives the blink flag; all three timers are
        /// rebuilt on every Load.
        /// </summary>
        public gtimer t1, blinking, stimer;
        /// <summary>
        /// Side of one grid cell in pixels; 350 holds only until CreateDisplayArea sets it to 9% of
        /// the area width.
        /// </summary>
        int scaleX = 350;
        int scaleY = 350;
        /// <summary>
        /// Number of selector panels, set from CreateDisplayArea's argument; the per-player loops
        /// in Update and Display run up to it.
        /// </summary>
        public int p_number = 0;
        /// <summary>
        /// number_Playing counts joined players, players_Ready counts those who also confirmed a
        /// colour, and first_Ready is the index of the first to confirm, who alone drives the stage
        /// picker.
        /// </summary>
        int number_Playing = 1, players_Ready = 0, first_Ready = 0;
        bool blink = false;
        /// <summary>
        /// Copy of the game type from the last Update, kept because Display receives none.
        /// </summary>
        GameType gtype;
        /// <summary>
        /// Set once every joined player is ready; it switches both Update and Display from the
        /// character grid to the stage picker.
        /// </summary>
        bool selectBackground = false; //choose the background to fight in
        /// <summary>
        /// Set when a stage is confirmed or taken from the arcade roster; while it is true, Update
        /// creates the players and changes the game state.
        /// </summary>
        bool bg_selected = false;
        List<bgmEntry> myBgms = new List<bgmEntry>(); //music choices
        /// <summary>
        /// Names drawn under the preview, indexed by sel_bg in step with backgrounds, so its length
        /// must stay at MAX_BGS.
        /// </summary>
        string[] bgNames = { "Red Dessert", "Metal Wasteland", "Slow Comet", "Absolute 0.1", "Oxygen Ocean", "Pipe City", "Square Forest", "Amino Chamber", "Darwin Caves", "Neo Fauna", "Incineration Ridge" };
        /// <summary>
        /// Stage under the picker cursor, kept in 0..MAX_BGS-1 by wrap-around in Update.
        /// </summary>
        int sel_bg = 0;
        /// <summary>
        /// One panel per player slot, allocated by CreateDisplayArea with p_number entries.
        /// </summary>
        public active_player[] selector;
        public selectBlocks[] selectgrid; //array of characters to choose from. a character in this raster has their name, face, selecting name voice, and color defined in here
        /// <summary>
        /// Update moves a player through the flags in order: active when joined, selected after
        /// picking a character, colorSelected after confirming a colour.
        /// </summary>
        public struct active_player
        {
            public string name; //name of character that you select
            public Vector2 pos; //position on screen
            public bool active, selected, colorSelected; //you are using the character, you have selected the character, and then selected a color value
            public Color pcolor; //player color
            /// <summary>
            /// hblock indexes selectgrid and must stay in 0..MAX_SELECTABLE-1; selColor indexes
            /// colorSelection.
            /// </summary>
            public int selColor, hblock; //color index from the array colorSelection, index of character currently selected in selection grid
        }
        public struct bgmEntry
        {
            public Texture2D Tex;
            public string name;
            public bool alreadySelected;
        }
        /// <summary>
        /// One cell of the grid; slot 10 holds Locked or yaatom and slot 11 holds Random.
        /// </summary>
        public struct selectBlocks
        {
            public Texture2D face; //character preview
            public Vector2 pos; //position on grid
            public String name; //character name
            public Cue name_sound; //voice sound when a character is selected, it ties in to the audio engine and should use "CueInstance.IsStopped" to tell that the sound has stopped. Trying to play the same cues at the same time will just reset them
            public Color bColor; //border color, represents whether you have beaten the game with this character or not
        }

        /// <summary>
        /// Does nothing; Load and CreateDisplayArea build all state.
        /// </summary>
        public selectscreen()
        {
        }
        /// <summary>
        /// Resets selection counters and flags so the screen can run again. Textures, audio banks,
        /// selectgrid and selector are kept. number_Playing becomes 0, and CreateDisplayArea then
        /// adds one for each active player.
        /// </summary>
        public void Dispose()
        {
            p_number = 0; number_Playing = 0;
            players_Ready = 0; first_Ready = 0;
            blink = false; selectBackground = false;
            bg_selected = false; sel_bg = 0;
        }
        /// <summary>
        /// Works as a toggle. If the passed cue is still playing, it is stopped at once and nothing
        /// new starts. Otherwise a fresh cue named sound is fetched from sbank, stored back through
        /// the ref and played. Callers that must be heard check IsStopped first, as the locked-slot
        /// paths in Update do. The incoming cue must be non-null because IsPlaying is read before
        /// anything else.
        /// </summary>
        public void PlaySound(ref Cue cue, string sound, ref SoundBank sbank)
        {
            if (cue.IsPlaying)
                cue.Stop(AudioStopOptions.Immediate);
            else
            {
                // The new cue replaces the caller's reference, so the next call tests the cue that
                // is now playing.
                cue = sbank.GetCue(sound);
                cue.Play();
            }
        }

        /// <summary>
        /// Flips blink. Update calls it each time the blinking timer finishes, so flashing labels
        /// in Display change once per blinking period.
        /// </summary>
        public void toggle()
        {
            if (blink)
                blink = false;
            else
                blink = true;
        }

        /// <summary>
        /// With fast_load, textures that are already loaded are not reloaded, but names and cues
        /// are still set. The locked and Random slots are only filled on a full load, and a fast
        /// load with nothing loaded yet is a full load.
        /// </summary>
        public void Load(ref ContentManager Content, bool fast_load, ref BeatGameList charList) //upload the graphical assets for the select screen
        {
            // Only selectgrid is checked; backgrounds is expected to exist whenever selectgrid
            // does.
            if (selectgrid == null)
                fast_load = false;
            // Timers are rebuilt on fast loads too, so any running countdown starts over.
            t1 = new gtimer(200);
            stimer = new gtimer(30000); //30 second timer
            blinking = new gtimer(400);//blinking select arrows
            // The wave and sound banks are built on the engine created here, so the engine must
            // exist first.
            if (m_AudioEngine == null)
                m_AudioEngine = new AudioEngine("Content\\sounds\\selectscreen\\selection.xgs");
            if (m_WaveBank == null)
                m_WaveBank = new WaveBank(m_AudioEngine, "Content\\sounds\\selectscreen\\Wave Bank.xwb");
            //each "cue" should reference once sound in the audio engine. it stops when pressed again
            if (m_SoundBank == null)
                m_SoundBank = new SoundBank(m_AudioEngine, "Content\\sounds\\selectscreen\\Sound Bank.xsb");

            // These three textures and the shared font are loaded on every call, unlike faces and
            // previews.
            box = Content.Load<Texture2D>("Content\\graphics\\display\\box");
            selected = Content.Load<Texture2D>("Content\\graphics\\display\\selected");
            SelectLabels = Content.Load<Texture2D>("Content\\graphics\\menus\\select");
            gamefont = Game1.gamefont;
            if (fast_load == false)
                backgrounds = new Texture2D[MAX_BGS];
            // In trial mode the two previews and the placeholders are loaded even on a fast load.
            // The placeholders get the Name "locked", which Update tests before accepting a stage.
            if (Guide.IsTrialMode == true) //only the first two locations are available in the trial
            {
                backgrounds[0] = Content.Load<Texture2D>("Content\\backgrounds\\mars\\mars_preview");
                backgrounds[1] = Content.Load<Texture2D>("Content\\backgrounds\\metal\\metal_preview");
                for (int k = 2; k < MAX_BGS; k++)
                {
                    backgrounds[k] = Content.Load<Texture2D>("Content\\graphics\\select\\locked");
                    backgrounds[k].Name = "locked";
                }
            }
            else if (fast_load == false)
            {
                for (int k = 0; k < MAX_BGS; k++)
                {
                    // Folder and file prefix both come from the bg enum name of index k, so the
                    // enum order must match backgrounds and bgNames.
                    backgrounds[k] = Content.Load<Texture2D>("Content\\backgrounds\\" + ((bg)k).ToString() + "\\" + ((bg)k).ToString() + "_preview");
                }
            }
            // Rebuilt every load; the order here decides which colour each selColor index means.
            colorSelection = new Color[] { Color.White, Color.Red, Color.Yellow, Color.LightBlue, Color.Gray, Color.Purple, Color.Lime, Color.Orange };

            // On a fast load the existing faces stay, and the code below only rewrites names, cues
            // and border colours.
            if (fast_load == false)
                selectgrid = new selectBlocks[MAX_SELECTABLE];
            // Slots 2 and up become Locked with the yaatom cue only on a full load; a fast load
            // leaves them as they were.
            if (Guide.IsTrialMode == true) //only the first two characters are available in the trial
            {
                selectgrid[0].name = "stickman";
                if (fast_load == false)
                    selectgrid[0].face = Content.Load<Texture2D>("Content\\graphics\\select\\stickman");
                selectgrid[0].name_sound = m_SoundBank.GetCue("stickman");
                selectgrid[0].bColor = Color.White;

                selectgrid[1].name = "bigguy";
                if (fast_load == false)
                    selectgrid[1].face = Content.Load<Texture2D>("Content\\graphics\\select\\bigguy");
                selectgrid[1].name_sound = m_SoundBank.GetCue("bigguy");
                selectgrid[1].bColor = Color.White;

                if (fast_load == false)
                {
                    for (int k = 2; k < selectgrid.Length; k++)
                    {
                        selectgrid[k].name = "Locked";
                        selectgrid[k].face = Content.Load<Texture2D>("Content\\graphics\\select\\locked");
                        selectgrid[k].name_sound = m_SoundBank.GetCue("yaatom");
                        selectgrid[k].bColor = Color.White;
                    }
                }
            }
            else
            {
                // Slots are filled out of index order, and each reads its own cleared entry: slot
                // 0 reads cleared[5], slot 1 reads cleared[0], and so on. CheckClearedRecord
                // repeats this mapping, so both must be edited together. charList.cleared is read
                // up to index 9, and up to index 10 when the boss is unlocked.
                selectgrid[0].name = "stickman" ;
                if (fast_load == false)
                    selectgrid[0].face = Content.Load<Texture2D>("Content\\graphics\\select\\stickman");
                selectgrid[0].name_sound = m_SoundBank.GetCue("stickman");
                selectgrid[0].bColor = Color.White;
                // White is written first, so a reload also removes a gold border whose cleared
                // flag has gone.
                if (charList.cleared[5])
                    selectgrid[0].bColor = Color.Gold;

                selectgrid[1].name = "bigguy";
                if (fast_load == false)
                    selectgrid[1].face = Content.Load<Texture2D>("Content\\graphics\\select\\bigguy");
                selectgrid[1].name_sound = m_SoundBank.GetCue("bigguy");
                selectgrid[1].bColor = Color.White;
                if (charList.cleared[0])
                    selectgrid[1].bColor = Color.Gold;

                selectgrid[6].name = "guard";
                if (fast_load == false)
                    selectgrid[6].face = Content.Load<Texture2D>("Content\\graphics\\select\\guard");
                selectgrid[6].name_sound = m_SoundBank.GetCue("guard");
                selectgrid[6].bColor = Color.White;
                if (charList.cleared[4])
                    selectgrid[6].bColor = Color.Gold;

                selectgrid[3].name = "ant";
                if (fast_load == false)
                    selectgrid[3].face = Content.Load<Texture2D>("Content\\graphics\\select\\ant");
                selectgrid[3].name_sound = m_SoundBank.GetCue("ant");
                selectgrid[3].bColor = Color.White;
                if (charList.cleared[7])
                    selectgrid[3].bColor = Color.Gold;

                selectgrid[4].name = "lily";
                if (fast_load == false)
                    selectgrid[4].face = Content.Load<Texture2D>("Content\\graphics\\select\\lily");
                selectgrid[4].name_sound = m_SoundBank.GetCue("lily");
                selectgrid[4].bColor = Color.White;
                if (charList.cleared[3])
                    selectgrid[4].bColor = Color.Gold;

                selectgrid[5].name = "j-maik-bot";
                if (fast_load == false)
                    selectgrid[5].face = Content.Load<Texture2D>("Content\\graphics\\select\\j-maik-bot");
                selectgrid[5].name_sound = m_SoundBank.GetCue("j-maik-bot");
                selectgrid[5].bColor = Color.White;
                if (charList.cleared[9])
                    selectgrid[5].bColor = Color.Gold;

                selectgrid[2].name = "stickgirl";
                if (fast_load == false)
                    selectgrid[2].face = Content.Load<Texture2D>("Content\\graphics\\select\\stickgirl");
                selectgrid[2].name_sound = m_SoundBank.GetCue("stickgirl");
                selectgrid[2].bColor = Color.White;
                if (charList.cleared[1])
                    selectgrid[2].bColor = Color.Gold;

                selectgrid[7].name = "fosforo";
                if (fast_load == false)
                    selectgrid[7].face = Content.Load<Texture2D>("Content\\graphics\\select\\fosforo");
                selectgrid[7].name_sound = m_SoundBank.GetCue("fosforo");
                selectgrid[7].bColor = Color.White;
                if (charList.cleared[8])
                    selectgrid[7].bColor = Color.Gold;

                selectgrid[8].name = "bilto";
                if (fast_load == false)
                    selectgrid[8].face = Content.Load<Texture2D>("Content\\graphics\\select\\bilto");
                selectgrid[8].name_sound = m_SoundBank.GetCue("bilto");
                selectgrid[8].bColor = Color.White;
                if (charList.cleared[2])
                    selectgrid[8].bColor = Color.Gold;

                selectgrid[9].name = "queeve";
                if (fast_load == false)
                    selectgrid[9].face = Content.Load<Texture2D>("Content\\graphics\\select\\queeve");
                selectgrid[9].name_sound = m_SoundBank.GetCue("queeve");
                selectgrid[9].bColor = Color.White;
                if (charList.cleared[6])
                    selectgrid[9].bColor = Color.Gold;

                // Slots 10 and 11 are filled only on a full load; slot 11, indexed here by
                // MAX_BGS, is the Random cell that Update resolves to a real character.
                if (fast_load == false)
                {
                    selectgrid[10].name = "Locked";
                    selectgrid[10].face = Content.Load<Texture2D>("Content\\graphics\\select\\locked");
                    selectgrid[10].name_sound = m_SoundBank.GetCue("yaatom");
                    selectgrid[10].bColor = Color.White;

                    selectgrid[MAX_BGS].name = "Random";
                    selectgrid[MAX_BGS].face = Content.Load<Texture2D>("Content\\graphics\\select\\random");
                    selectgrid[MAX_BGS].name_sound = m_SoundBank.GetCue("yaatom");
                    selectgrid[MAX_BGS].bColor = Color.White;
                }

                // With the boss unlocked, slot 10's name, cue and border are replaced on every
                // load, but its face only on a full load.
                if (Game1.BossUnlocked == true)//enable the clockworks boss as a selectable character
                {
                    selectgrid[10].name = "yaatom";
                    if (fast_load == false)
                        selectgrid[10].face = Content.Load<Texture2D>("Content\\graphics\\select\\yaatom");
                    selectgrid[10].name_sound = m_SoundBank.GetCue("yaatom");
                    selectgrid[10].bColor = Color.White;
                    if (charList.cleared[10])
                        selectgrid[10].bColor = Color.Gold;

                }
            }
        }
        /// <summary>
        /// Refreshes only the border colours from charList, leaving textures and cues untouched,
        /// with the same slot-to-cleared-index mapping as Load. selectgrid must already exist, so
        /// Load has to run first.
        /// </summary>
        public void CheckClearedRecord(ref BeatGameList charList) //determine whether characters are already beaten
        {
            // In trial mode every border is White whatever the progress.
            if (Guide.IsTrialMode == true)
            {
                selectgrid[0].bColor = Color.White;
                selectgrid[1].bColor = Color.White;
                for (int a = 2; a < selectgrid.Length; a++)
                    selectgrid[a].bColor = Color.White;
            }
            else
            {
                selectgrid[0].bColor = Color.White;
                if (charList.cleared[5])
                    selectgrid[0].bColor = Color.Gold;

                selectgrid[1].bColor = Color.White;
                if (charList.cleared[0])
                    selectgrid[1].bColor = Color.Gold;

                selectgrid[6].bColor = Color.White;
                if (charList.cleared[4])
                    selectgrid[6].bColor = Color.Gold;

                selectgrid[3].bColor = Color.White;
                if (charList.cleared[7])
                    selectgrid[3].bColor = Color.Gold;

                selectgrid[4].bColor = Color.White;
                if (charList.cleared[3])
                    selectgrid[4].bColor = Color.Gold;

                selectgrid[5].bColor = Color.White;
                if (charList.cleared[9])
                    selectgrid[5].bColor = Color.Gold;

                selectgrid[2].bColor = Color.White;
                if (charList.cleared[1])
                    selectgrid[2].bColor = Color.Gold;

                selectgrid[7].bColor = Color.White;
                if (charList.cleared[8])
                    selectgrid[7].bColor = Color.Gold;

                selectgrid[8].bColor = Color.White;
                if (charList.cleared[2])
                    selectgrid[8].bColor = Color.Gold;

                selectgrid[9].bColor = Color.White;
                if (charList.cleared[6])
                    selectgrid[9].bColor = Color.Gold;

                // Slot 10 is reset to White and turns Gold only when the boss is unlocked and
                // cleared[10] is set; the Random slot is always White.
                selectgrid[10].bColor = Color.White;
                selectgrid[MAX_BGS].bColor = Color.White;

                if (Game1.BossUnlocked == true)
                {
                    selectgrid[10].bColor = Color.White;
                    if (charList.cleared[10])
                        selectgrid[10].bColor = Color.Gold;
                }
            }
        }
        /// <summary>
        /// Lays out the grid in two columns and the player panels at the corners of r, and seeds
        /// each panel from p. Example with r = (0,0,1280,720): scaleX = (int)(1280*0.09) = 115 and
        /// xval = 57. Even slots sit at x = 640-57-57 = 526 and odd slots at x = 640. Slot a sits
        /// in row a/2 at y = 19 + 115*(a/2), giving six rows for twelve slots.
        /// </summary>
        public void CreateDisplayArea(ref player[] p, int number, Rectangle r) //lays out the select screen
        {
            p_number = number;

            // A new selector array drops earlier panel state; p must have at least number entries.
            selector = new active_player[p_number];
            scaleX = (int)(r.Width * SELECT_SIZE);
            scaleY = scaleX;
            int mult = 1;
            int xval = scaleX / 2;
            int yval = scaleY / 6;
            // Even indices go in the left column and odd ones in the right; Update's left and
            // right moves depend on this parity.
            for (int a = 0; a < MAX_SELECTABLE; a++)
            {
                if (a % 2 == 0)
                    mult = -1;
                else
                    mult = 1;

                selectgrid[a].pos = new Vector2(r.Width / 2 - scaleX / 2 + r.X + (xval * mult), yval + r.Y + ((a / 2) * scaleY));
            }
            // Panel offsets from the corners: with scaleX 115, xval = 19 and yval = (int)(115/2.5)
            // = 46.
            xval = scaleX / 6; yval = (int)(scaleY / 2.5);
            for (int b = 0; b < p_number; b++)
            {
                // Adds to number_Playing's current value, which is 1 from the field initializer
                // and 0 after Dispose.
                if (p[b].active == true)
                    number_Playing++;
                selector[b].active = p[b].active;
                selector[b].selected = false; selector[b].colorSelected = false; selector[b].selColor = 0;

                // Panels 0 to 3 get a fixed corner and colour. With the example above, panel 1
                // sits at x = 1280-115-19 = 1146, and panels 2 and 3 at y = 720-230-46 = 444,
                // leaving room for the double-size portrait. Any panel beyond 3 keeps a zero
                // position and default colour.
                switch (b)
                {
                    // Panel 0 is forced active after number_Playing was counted from p[0].active.
                    // Each panel's cursor is restored from Game1.player_selections, so the
                    // previous choice reappears.
                    case 0: selector[b].pos.X = r.X + xval; selector[b].pos.Y = r.Y + yval; selector[b].active = true; selector[b].pcolor = Color.Blue; 
                        selector[b].hblock = Game1.player_selections[b]; break;
                    case 1: selector[b].pos.X = r.Width - scaleX - xval; selector[b].pos.Y = r.Y + yval; selector[b].pcolor = Color.Yellow;
                        selector[b].hblock = Game1.player_selections[b]; break;
                    case 2: selector[b].pos.X = r.X + xval; selector[b].pos.Y = r.Height + r.Y - scaleY * 2 - yval; selector[b].pcolor = Color.Green;
                        selector[b].hblock = Game1.player_selections[b]; break;
                    case 3: selector[b].pos.X = r.Width - scaleX - xval; selector[b].pos.Y = r.Height + r.Y - scaleY * 2 - yval; selector[b].pcolor = Color.Red;
                        selector[b].hblock = Game1.player_selections[b]; break;
                    default: break;
                }
            }
        }
        /// <summary>
        /// Called once per frame. It ticks the timers, then handles joins, grid and colour input,
        /// the stage picker, and finally player creation. f_bg receives the chosen stage index and
        /// playing receives the ready count. gstate can become QuitToMain, LoadPrelude or Loading.
        /// </summary>
        public void Update(ref player[] p, ref GameTime gt, ref GameType gtype, ref GameState gstate, ref int f_bg, ref int playing)
        {
            this.gtype = gtype;

            blinking.Update(ref gt);
            t1.Update(ref gt);

            // blink flips once per blinking period, regardless of input.
            if (blinking.TimerDone())
            {
                blinking.StartTimer();
                toggle();
            }
            switch (gtype) //do stuff based on different game types
            {
                case GameType.Single:
                case GameType.Practice:
                case GameType.Versus:
                case GameType.TeamVS:
                    // When this is false the grid input is skipped, and the arcade path below
                    // reuses the remembered character.
                    if (Game1.single_player_Defeated == true)
                    {
                        for (int a = 0; a < p_number; a++)
                        {
                            // A Start press from a connected pad whose panel has not joined adds a
                            // player; joins are refused once the stage picker is open.
                            if (GamePad.GetState(p[a].player_num).IsConnected)
                                if (p[a].controller_state[(int)control.start] == true && selector[a].active == false && selectBackground == false) //if a player hasnt chosen a character but tries to join, join the game
                                {
                                    // In TeamVS and Single a panel can join only while
                                    // number_Playing is below 1, that is, while nobody counts as
                                    // joined.
                                    if (gtype == GameType.TeamVS || gtype == GameType.Single)
                                    {
                                        if (number_Playing < 1)
                                        {
                                            selector[a].active = true;
                                            number_Playing++;
                                        }
                                    }
                                    else
                                    {
                                        // Here the next free panel, selector[number_Playing], is
                                        // activated rather than selector[a], and the two slots
                                        // swap gamepads so the pad that pressed Start drives it.
                                        // Example: with one player in slot 0, Start on slot 2's
                                        // pad activates slot 1 and swaps player_num between p[1]
                                        // and p[2]; number_Playing becomes 2.
                                        if (number_Playing < 4)
                                        {
                                            selector[number_Playing].active = true;
                                            PlayerIndex swap = p[number_Playing].player_num;
                                            p[number_Playing].player_num = p[a].player_num;
                                            p[a].player_num = swap; //"switch" which gamepad the players is assigned, so as not to interfere with other gamepads
                                            number_Playing++;
                                        }
                                    }
                                }
                            // Selection input runs only when t1 has finished; t1 restarts at the
                            // end of this case, so a held direction moves once per t1 period.
                            if (t1.TimerDone())
                            {
                                if (selector[a].active == true && selector[a].selected == false) //has joined but not yet selected a character
                                {
                                    if (p[a].controller_state[(int)control.k] == true && p[a].Areleased == true)
                                    {
                                        // The Random cell is resolved to a real slot. rand.Next(0,
                                        // 11) yields 0 to 10, which includes the boss slot, while
                                        // rand.Next(0, 10) yields 0 to 9; the cursor then jumps to
                                        // that slot. In trial mode slot 11 is named Locked and
                                        // goes to the locked branch instead.
                                        if (selector[a].hblock == MAX_BGS && Guide.IsTrialMode == false)
                                        {
                                            Random rand = new Random();
                                            int number = 0;
                                            if (Game1.BossUnlocked == true)
                                                number = rand.Next(0, 11);
                                            else
                                                number = rand.Next(0, 10);

                                            selector[a].hblock = number;
                                            p[a].Areleased = false;
                                            selector[a].selected = true;
                                            selector[a].name = selectgrid[selector[a].hblock].name;
                                            PlaySound(ref selectgrid[selector[a].hblock].name_sound, selectgrid[selector[a].hblock].name, ref m_SoundBank);
                                        }
                                        else if (selectgrid[selector[a].hblock].name.ToLower() == "locked")
                                        {
                                            // A locked slot plays the exit sound only if it is not
                                            // already playing. It then leaves Update at once, so
                                            // later players and the t1 restart are skipped for
                                            // this frame.
                                            if (Game1.exitMenu.IsStopped)
                                                PlaySound(ref Game1.exitMenu, "exit", ref Game1.SBank);
                                            return;
                                        }
                                        else
                                        {
                                            p[a].Areleased = false;
                                            selector[a].selected = true;
                                            selector[a].name = selectgrid[selector[a].hblock].name;
                                            PlaySound(ref selectgrid[selector[a].hblock].name_sound, selectgrid[selector[a].hblock].name, ref m_SoundBank);
                                        }
                                    }
                                    // Backing out before picking a character removes this player,
                                    // clears its Game1.gamers entry and sends the whole game back
                                    // to the main menu.
                                    if (p[a].controller_state[MAX_BGS] == true && p[a].Breleased == true) //press B to go back to the main menu
                                    {
                                        number_Playing--;
                                        selector[a].active = false;
                                        selector[a].selected = false;
                                        selector[a].selColor = 0;
                                        Game1.gamers[a].active = false;
                                        p[a].Breleased = false;
                                        PlaySound(ref Game1.exitMenu, "exit", ref Game1.SBank);
                                        gstate = GameState.QuitToMain;
                                        return;
                                    }
                                    // The old cursor is kept so the menu sound plays only when the
                                    // cursor really moved.
                                    int val = selector[a].hblock;
                                    // Up and down step a whole row (±2). Right moves only from the
                                    // left column (even index), and left moves only from the right
                                    // column (odd index).
                                    if (p[a].controller_state[(int)control.up] == true || p[a].controller_state[(int)control.dup] == true) //up
                                        selector[a].hblock -= 2;
                                    if (p[a].controller_state[(int)control.down] == true || p[a].controller_state[(int)control.ddown] == true) //down
                                        selector[a].hblock += 2;
                                    if (p[a].controller_state[(int)control.right] == true || p[a].controller_state[(int)control.dright] == true) //right
                                        if (selector[a].hblock % 2 == 0)
                                            selector[a].hblock += 1;
                                    if (p[a].controller_state[(int)control.left] == true || p[a].controller_state[(int)control.dleft] == true) //left
                                        if ((selector[a].hblock + 1) % 2 == 0)
                                            selector[a].hblock -= 1;
                                    // Out-of-range moves are undone rather than wrapped: slot 1 up
                                    // gives -1 and returns to 1, and slot 10 down gives 12 and
                                    // returns to 10.
                                    if (selector[a].hblock < 0)
                                        selector[a].hblock += 2;
                                    else if (selector[a].hblock >= MAX_SELECTABLE)
                                        selector[a].hblock -= 2;
                                    if (val != selector[a].hblock)
                                        PlaySound(ref Game1.menu_Selection, "menu", ref Game1.SBank);
                                }
                                else if (selector[a].selected == true && selector[a].colorSelected == false) //selected a character, but not a costume
                                {
                                    // Confirming the colour marks the player ready. In Versus this
                                    // is refused with the exit sound until at least two players
                                    // have joined.
                                    if (p[a].controller_state[(int)control.k] == true && p[a].Areleased == true)
                                    {
                                        if ((gtype == GameType.Versus && number_Playing >= 2) || gtype != GameType.Versus)
                                        {
                                            p[a].Areleased = false;
                                            selector[a].colorSelected = true;
                                            players_Ready++;
                                            // The first to ready picks the stage, and that
                                            // player's colour tints the stage label.
                                            if (players_Ready == 1)
                                                first_Ready = a;
                                            PlaySound(ref Game1.selected, "selected", ref Game1.SBank);
                                        }
                                        else
                                            PlaySound(ref Game1.exitMenu, "exit", ref Game1.SBank);
                                    }
                                    // Skipped in the tick the colour was confirmed. Back returns
                                    // to the grid with the colour reset, and up or down steps
                                    // selColor, clamped to 0..7 to stay inside colorSelection.
                                    if (selector[a].colorSelected == false)
                                    {
                                        if (p[a].controller_state[MAX_BGS] == true && p[a].Breleased == true)
                                        {
                                            selector[a].selected = false;
                                            selector[a].selColor = 0;
                                            p[a].Breleased = false;
                                            PlaySound(ref Game1.exitMenu, "exit", ref Game1.SBank);
                                        }
                                        if (p[a].controller_state[(int)control.up] == true || p[a].controller_state[(int)control.dup] == true) //up
                                        {
                                            selector[a].selColor--;
                                            PlaySound(ref Game1.menu_Selection, "menu", ref Game1.SBank);
                                        }
                                        if (p[a].controller_state[(int)control.down] == true || p[a].controller_state[(int)control.ddown] == true) //down
                                        {
                                            selector[a].selColor++;
                                            PlaySound(ref Game1.menu_Selection, "menu", ref Game1.SBank);
                                        }
                                        if (selector[a].selColor < 0)
                                            selector[a].selColor = 0;
                                        else if (selector[a].selColor > 7)
                                            selector[a].selColor = 7;
                                    }
                                }
                                else if (number_Playing - players_Ready == 0 && ((gtype == GameType.Versus && number_Playing >= 2) || gtype != GameType.Versus)) //everyone has chosen a character
                                {
                                    // Reached for a panel that is inactive or already ready, once
                                    // every joined player is ready and, in Versus, at least two
                                    // have joined.
                                    playing = players_Ready;
                                    // Copies each cursor into Game1.player_selections for the next
                                    // CreateDisplayArea. The loop runs over that array's length,
                                    // so selector needs at least as many entries.
                                    for (int b = 0; b < Game1.player_selections.Length; b++)//record player selections
                                        Game1.player_selections[b] = selector[b].hblock;

                                    selectBackground = true;
                                }
                            }
                        }
                    }
                    // In Single and TeamVS the stage is not chosen but follows the arcade
                    // position; for example, roster_Position 13 gives stage 13 % 11 = 2, and
                    // bg_selected is set at once.
                    if ((gtype == GameType.Single || gtype == GameType.TeamVS) && (selectBackground == true || Game1.single_player_Defeated == false))
                    {
                        sel_bg = Game1.roster_Position % MAX_BGS;
                        bg_selected = true;
                    }
                    // Only the first ready player drives the stage picker, on the same t1 throttle
                    // as the grid.
                    if (selectBackground == true && t1.TimerDone())
                    {
                        if (p[first_Ready].controller_state[(int)control.k] == true && p[first_Ready].Areleased == true)
                        {
                            // Trial placeholders carry the Name "locked". Confirming one plays the
                            // exit sound and breaks out of the switch, skipping player creation
                            // and the t1 restart.
                            if (backgrounds[sel_bg].Name.ToLower().Equals("locked"))
                            {
                                if (Game1.exitMenu.IsStopped)
                                    PlaySound(ref Game1.exitMenu, "exit", ref Game1.SBank);
                                break;
                            }

                            p[first_Ready].Areleased = false;
                            bg_selected = true;
                            PlaySound(ref Game1.selected, "selected", ref Game1.SBank);
                        }
                        // Left and right wrap: past the last stage goes to 0, and below 0 goes to
                        // 10, the last index.
                        if (bg_selected == false)
                        {
                            if (p[first_Ready].controller_state[(int)control.right] == true || p[first_Ready].controller_state[(int)control.dright] == true) //right
                                sel_bg++;
                            if (p[first_Ready].controller_state[(int)control.left] == true || p[first_Ready].controller_state[(int)control.dleft] == true) //left
                                sel_bg--;
                            if (sel_bg < 0)
                                sel_bg = 10;
                            else if (sel_bg >= MAX_BGS)
                                sel_bg = 0;
                        }
                    }
                    // Runs on every Update while bg_selected is set, creating the players and
                    // setting gstate to a loading state.
                    if (bg_selected == true)
                    {
                        f_bg = sel_bg;
                        if (Game1.single_player_Defeated == true)
                        {
                            // Loops over p.Length but reads selector[a], so selector needs at
                            // least as many entries as p. Each active slot starts at x = edge_d *
                            // a with its chosen tint. single_player_Color ends up holding the last
                            // active slot's colour.
                            for (int a = 0; a < p.Length; a++) //apply the players costume choices and create the player
                            {
                                if (selector[a].active == true)
                                {
                                    Game1.single_player_Color = colorSelection[selector[a].selColor];
                                    p[a].CreatePlayer(selector[a].name, edge_d * a, 0, 1, selector[a].active, colorSelection[selector[a].selColor]);
                                }
                            }
                            Game1.num_playing = number_Playing;
                        }
                        else
                        {
                            // Continuing the arcade: the remembered character and colour are
                            // created again in slot 0.
                            p[0].CreatePlayer(Game1.single_player_Name, (edge_d), 0, 1, true, Game1.single_player_Color);
                        }
                        // A lone player in Single or Practice gets an AI opponent in slot 1, taken
                        // from the arcade roster at roster_Position.
                        if (number_Playing == 1 && (gtype == GameType.Single || gtype == GameType.Practice))
                        {
                            if (Game1.single_player_Defeated == true) //remember the player's character
                            {
                                Game1.single_player_Name = selector[0].name;
                            }
                            p[1].active = true; p[1].AI = true;
                            number_Playing++;
                            Game1.num_playing = number_Playing;
                            // Clearing this flag makes the next visit skip the grid and take the
                            // arcade path.
                            Game1.single_player_Defeated = false;
                            Color col = Color.White;
                            // A mirror match gets a different tint. col starts White and steps to
                            // colorSelection[1] (Red) only if the player's colour is White; any
                            // other player colour leaves the opponent White. Without a mirror
                            // match the opponent is White.
                            if (Game1.arcade_Roster[Game1.roster_Position].ToLower().Equals(Game1.single_player_Name.ToLower()))
                            {
                                int s = 0;
                                while (Game1.single_player_Color.Equals(col))
                                {
                                    s++;
                                    s %= colorSelection.Length;
                                    col = colorSelection[s];
                                }
                            }
                            p[1].CreatePlayer(Game1.arcade_Roster[Game1.roster_Position], 0, 0, -1, true, col);
                        }
                        else if (number_Playing == 1 && gtype == GameType.TeamVS)
                        {
                            // A lone TeamVS player gets AI players in slots 1 to 3, raising
                            // number_Playing to 4. At roster_Position 10 all three are yaatom;
                            // otherwise each comes from arcade_Roster[0..9] with a random tint.
                            Random rand = new Random();
                            if (Game1.single_player_Defeated == true) //remember the player's character
                            {
                                Game1.single_player_Name = selector[0].name;
                            }
                            for (int a = number_Playing; a < 4; a++) //fill the remaining slots with random enemies
                            {
                                p[a].active = true; p[a].AI = true;
                                number_Playing++;
                                if (Game1.roster_Position == 10)
                                    p[a].CreatePlayer("yaatom", 0, 0, -1, true, colorSelection[rand.Next(0, colorSelection.Length)]);
                                else
                                    p[a].CreatePlayer(Game1.arcade_Roster[rand.Next(0, 10)], 0, 0, -1, true, colorSelection[rand.Next(0, colorSelection.Length)]);
                            }
                            Game1.num_playing = number_Playing;
                            Game1.single_player_Defeated = false;
                        }
                        // Both branches request a new loading thread; only the first Single stage
                        // goes through the LoadPrelude state first.
                        if (Game1.roster_Position == 0 && gtype == GameType.Single)
                        {
                            Game1.threadLoadDone = false;
                            Game1.CreateNewThread = true;
                            gstate = GameState.LoadPrelude; //an introduction scene in the arena
                        }
                        else
                        {
                            Game1.threadLoadDone = false;
                            Game1.CreateNewThread = true;
                            gstate = GameState.Loading;
                        }
                    }
                    // Restarting t1 only after it has finished is what spaces out input handling.
                    if(t1.TimerDone()) t1.StartTimer();
                    break;
                // Cooperative has no handling in Update.
                case GameType.Cooperative:
                    break;
            }
        }
        /// <summary>
        /// Draws either the grid or the stage picker, then each player's panel. It relies on the
        /// gtype saved by Update and the layout from CreateDisplayArea, so both must have run.
        /// </summary>
        public void Display(SpriteBatch batch, Rectangle r)
        {
            int xval = scaleX / 2;
            int yval = scaleY / 6;
            // Nothing is drawn while an arcade run continues, matching Update, which skips the
            // grid then.
            if ((gtype == GameType.Single || gtype == GameType.TeamVS) && Game1.single_player_Defeated == false)
            {
                //arcade mode skips the select screen
            }
            else 
            {
                if (selectBackground == false)
                {
                    for (int a = 0; a < MAX_SELECTABLE; a++) //draw the player select grid
                    {
                        // The box frame is drawn over the face, tinted by bColor, so cleared
                        // characters show a gold border.
                        batch.Draw(selectgrid[a].face, new Rectangle((int)selectgrid[a].pos.X, (int)selectgrid[a].pos.Y, scaleX, scaleY), Color.White);
                        batch.Draw(box, new Rectangle((int)selectgrid[a].pos.X, (int)selectgrid[a].pos.Y, scaleX, scaleY), selectgrid[a].bColor);
                    }
                    if (Guide.IsTrialMode == true)
                        batch.DrawString(gamefont, "Buy The Game to Unlock 8 More Characters", new Vector2(Game1.graphics.PreferredBackBufferWidth / 2, r.Height / 2 + r.Height / 4), Color.White, 0, new Vector2(gamefont.MeasureString("Buy The Game to Unlock 8 More Characters").X / 2, -gamefont.LineSpacing), 2f, SpriteEffects.None, 0f);
                    Game1.DrawButton(batch, "Press", "  To Select", new Vector2(45, 45), new Vector2(Game1.graphics.PreferredBackBufferWidth / 2, r.Bottom - gamefont.LineSpacing / 4 + 5), Game1.A_Button, Color.White, false);
                }
                else//select the battle location
                {
                    string bgm_bg = ((bg)sel_bg).ToString();
                    // The preview is centred at half the area's size; for r = (0,0,1280,720) it
                    // covers (320,180) to (960,540).
                    batch.Draw(backgrounds[sel_bg], new Rectangle((int)((r.Width / 2) - r.Width * 0.5 / 2 + r.X), (int)((r.Height / 2) - r.Height * 0.5 / 2) + r.Y, (int)(r.Width * 0.5), (int)(r.Height * 0.5)), Color.White); // background
                    // Source rectangles pick 400 by edge_d cells of the SelectLabels atlas. This
                    // one is tinted with the colour of the player choosing the stage.
                    batch.Draw(SelectLabels, new Rectangle((int)(Game1.graphics.PreferredBackBufferWidth / 2 - r.Width * 0.4f / 2), (int)(r.Height / 4 - (r.Height * 0.4 / 2) + r.Y), (int)(r.Width * 0.4), (int)(r.Height * 0.25)), new Rectangle(400, 200, 400, edge_d), selector[first_Ready].pcolor); // select area
                    Game1.DrawButton(batch, " ", " ", new Vector2(Game1.graphics.PreferredBackBufferHeight * 0.111111f, Game1.graphics.PreferredBackBufferHeight * 0.2222f), new Vector2((int)(Game1.graphics.PreferredBackBufferWidth / 2 + (Game1.graphics.PreferredBackBufferHeight * 0.111111f * 2.25)), (Game1.graphics.PreferredBackBufferHeight / 2) - (int)(r.Height * 0.35)), Game1.Scrolling, Color.SkyBlue, false, MathHelper.PiOver2);
                    batch.DrawString(gamefont, bgNames[sel_bg].ToString(), new Vector2(Game1.graphics.PreferredBackBufferWidth / 2, (r.Height / 2) + (r.Height / 3)), Color.White, 0, new Vector2(gamefont.MeasureString(bgNames[sel_bg].ToString()).X / 2, -gamefont.LineSpacing / 2.5f), Game1.gameFontSize*1.2f, SpriteEffects.None, 0f);
                    // The label uses the PlayerIndex enum name; for example, first_Ready 0 prints
                    // "PlayerOne".
                    batch.DrawString(gamefont, "Player" + ((PlayerIndex)first_Ready).ToString(), new Vector2(Game1.graphics.PreferredBackBufferWidth / 2, Game1.graphics.PreferredBackBufferHeight / 2 + (Game1.gamefont.LineSpacing * 1.5f)), Color.SkyBlue, 0, new Vector2(gamefont.MeasureString("Player" + ((PlayerIndex)first_Ready).ToString() + "   ").X * 2, Game1.graphics.PreferredBackBufferHeight / 2 - (Game1.gamefont.LineSpacing * 2.7f)), Game1.gameFontSize, SpriteEffects.None, 0f);
                    Game1.DrawButton(batch, "Press", "  To Select", new Vector2(45, 45), new Vector2(Game1.graphics.PreferredBackBufferWidth / 2, Game1.graphics.PreferredBackBufferHeight / 2 + (Game1.gamefont.LineSpacing * 1.5f)), Game1.A_Button, Color.White, false);
                }
                xval = scaleX / 2; yval = scaleY / 3;
                for (int a = 0; a < p_number; a++) //display character portraits once selected
                {
                    if (selector[a].active == true)
                    {
                        if (selectBackground == false) //character has been selected
                        {
                            // Outlines each active player's cursor cell in that player's colour.
                            batch.Draw(selected, new Rectangle((int)selectgrid[selector[a].hblock].pos.X, (int)selectgrid[selector[a].hblock].pos.Y, scaleX, scaleY), selector[a].pcolor);
                        }
                        // The large portrait follows the cursor before selection and is tinted
                        // with the current colour choice, so colour changes preview live.
                        batch.Draw(selectgrid[selector[a].hblock].face, new Rectangle((int)selector[a].pos.X, (int)selector[a].pos.Y, scaleX * 2, scaleY * 2), colorSelection[selector[a].selColor]);
                        batch.DrawString(gamefont, selectgrid[selector[a].hblock].name.ToUpper(), new Vector2((int)selector[a].pos.X, (int)(selector[a].pos.Y + (scaleY * 2))), Color.White, 0, new Vector2(0, 0), Game1.gameFontSize * 1f, SpriteEffects.None, 0.5f);
                    }
                    else if ((gtype == GameType.Versus || gtype == GameType.Practice || gtype == GameType.Cooperative) && selectBackground == false)
                    {
                        // Unjoined panels in Versus, Practice or Cooperative flash a prompt in
                        // their panel colour while the grid is shown.
                        if (blink == true)
                            batch.Draw(SelectLabels, new Rectangle((int)selector[a].pos.X, (int)selector[a].pos.Y, scaleX * 2, scaleY), new Rectangle(400, 300, 400, edge_d), selector[a].pcolor);
                    }
                    if (selector[a].active == true || selectBackground ==false)
                    {
                        // Each slot's label comes from a 2x2 block of atlas cells. Slots 0 and 1
                        // use row y = 400, slots 2 and 3 use row y = 500, even slots use column x
                        // = 0 and odd slots use x = 400.
                        if (a < 2)
                            yval = 400;
                        else
                            yval = 500;
                        if (a % 2 == 0)
                            xval = 0;
                        else
                            xval = 400;
                        batch.Draw(SelectLabels, new Rectangle((int)(selector[a].pos.X - scaleX / 2), (int)(selector[a].pos.Y - (scaleY * 1.3)), scaleX * 3, scaleY * 2), new Rectangle(xval, yval, 400, edge_d), selector[a].pcolor);
                    }
                    if (selector[a].selected == true && selector[a].colorSelected == false)
                    {
                        // While a colour is being chosen, scroll arrows and an atlas prompt
                        // appear, with flashing ready text below.
                        Game1.DrawButton(batch, "    ", "", new Vector2(Game1.graphics.PreferredBackBufferHeight * 0.111111f, Game1.graphics.PreferredBackBufferHeight * 0.2222f), new Vector2((int)selector[a].pos.X, (int)(selector[a].pos.Y - (scaleY / 4f))), Game1.Scrolling, Color.SkyBlue, false);
                        batch.Draw(SelectLabels, new Rectangle((int)selector[a].pos.X, (int)(selector[a].pos.Y + scaleY), scaleX * 2, scaleY), new Rectangle(0, 300, 400, edge_d), selector[a].pcolor);
                        if (blink == true)
                        {
                            batch.DrawString(gamefont, "Press A To Ready", new Vector2((int)selector[a].pos.X, (int)(selector[a].pos.Y + (scaleY * 2.3))), Color.White, 0, new Vector2(0, 0), Game1.gameFontSize * 0.75f, SpriteEffects.None, 0.5f);
                        }
                    }
                    if (selector[a].colorSelected == true && selectBackground == false)
                    {
                        // Ready players show a flashing atlas label until the stage picker opens.
                        if (blink == true)
                        {
                            batch.Draw(SelectLabels, new Rectangle((int)selector[a].pos.X, (int)(selector[a].pos.Y + scaleY), scaleX * 2, scaleY), new Rectangle(0, 200, 400, edge_d), selector[a].pcolor);
                        }
                    }
                }
            }
        }

    }
}
