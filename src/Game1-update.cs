/*
 * Runs one frame of the game as a state machine on Gstate. It first reads the first pad, handles
 * the Guide overlay and lost storage, advances the shared idle timer, and works out which pad owns
 * the menus. Then it runs the one case for the current state, and most cases move on by setting
 * Gstate for the next frame. The idle states form a loop: Started zooms in and starts the video,
 * FMV plays it, StartScreen waits, and timeouts step through Intro, Bios and TopScores back to
 * Started. A title press leads through sign-in and storage to StartMenu, ModeMenu, SelectScreen,
 * Loading, PreGame and PlayGame, with PauseMenu, Victory, Continue and the ending screens after.
 * States share timeOut, timeoutCount, TimeOutLimit, startMenuPosition, t1, matchTimer,
 * GuideTaskDone and the release flags, so each state resets the ones the next state reads.
 */
#region Using
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using Vector2 = Microsoft.Xna.Framework.Vector2;

#endregion

namespace WindowsGame1
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Update can end early in three places: the Guide check, the trial exit in Victory and the
        /// sign-in prompt. Only the Guide check calls base.Update before returning. None of the
        /// three reach PrevGamePadState or the players' update at the end.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            // Only PlayerIndex.One is sampled here, whichever pad owns the menus. It is stored
            // into PrevGamePadState at the end of the frame, so during the next Update that field
            // holds the previous frame's state of pad One.
            GamePadState currGPState = GamePad.GetState(PlayerIndex.One);
            // Milliseconds since the last frame, used only to advance timeoutCount below. At 60
            // frames per second this is about 16.7.
            double ElapsedTimeMS = gameTime.ElapsedGameTime.TotalMilliseconds;

            // The frame's GameTime is kept in the gt field before any early return, so gt is
            // current even on frames that stop at the Guide check.
            gt = gameTime;

            // The veryFirst entry's Start flags are the defaults for every state. Outside the
            // title loop and PauseMenu, the active-gamer loop below overwrites them, so the later
            // cases read whichever gamer that loop stopped on.
            bool startPressed = gamers[veryFirst].controller_state[(int)control.start];
            bool startRelease = gamers[veryFirst].StartReleased;


            // While the Guide overlay is open, only this block runs and the frame ends. Once
            // creditsEnded is set the block is skipped, so the Credits case keeps polling
            // GuideTaskDone while the Guide is shown for the high-score save.
            if (Guide.IsVisible && !creditsEnded)
            {
                // Only an unpaused match is paused here; in any other state the frame is just
                // skipped. The work matches the Start-press pause inside PlayGame, plus pausing
                // gmusic.
                if (Gstate == GameState.PlayGame && !paused)
                {
                    paused = true;
                    // The move list for the pause screen comes from the bios file of
                    // StartPressedPlayerNum's character, under the title's Content\text\bios
                    // folder, named after the character string.
                    endingText = DoOpenFile(StorageContainer.TitleLocation + "\\" + "Content" + "\\" + "text" + "\\" +
                        "bios" + "\\" + gamers[StartPressedPlayerNum].character + "_bios.txt");
                    // Keeps the text from the first "Moves" to the end. For example,
                    // "Story...Moves\nA,B" becomes "Moves\nA,B". IndexOf is case-sensitive here,
                    // and the file must contain "Moves", because a -1 index makes Substring throw.
                    endingText = endingText.Substring(endingText.IndexOf("Moves"),
                                                      endingText.Length - endingText.IndexOf("Moves"));
                    string[] pieces = endingText.Split('\n');
                    endingText = "";
                    for (int i = 0; i < pieces.Length; i++)
                    {
                        // With EASY_MODE at 1, each line keeps only the text after its last comma,
                        // so "a,b,c" becomes "c"; a line with no comma is kept whole. Every piece
                        // gets its \n back, so the rebuilt text ends with one extra line break.
                        if(EASY_MODE == 1)
                        {
                            string[] temp = pieces[i].Split(',');
                            if(temp.Length >1)
                                pieces[i] = temp[temp.Length -1];
                        }
                        endingText += pieces[i] + "\n";
                    }
                    // Player and first-layer weather sounds are paused, the state becomes
                    // PauseMenu, and the controller picture is loaded into the shared ending
                    // texture field.
                    foreach (player human in gamers)
                        human.PauseSounds(true);
                    myWeather.PauseSounds(true);
                    Gstate = GameState.PauseMenu;
                    ending = content.Load<Texture2D>(@"Content\graphics\controller\xbox_controller");
                    if (gmusic.IsPlaying)
                        gmusic.Pause();
                }
                // base.Update still runs the XNA components. Nothing below runs this frame,
                // including the idle timer, PrevGamePadState and the players' update.
                base.Update(gameTime);
                return;
            }

            // Losing the chosen storage device clears the storage, sign-in and first-selection
            // flags, so the next title press on StartScreen runs sign-in and the device selector
            // again. oldPlayer -1 matches no pad index, so that press also takes the "different
            // pad" path there.
            if (device != null)
                if (STORAGE_SELECTED && !device.IsConnected)
                {
                    oldPlayer = -1;
                    STORAGE_SELECTED = false;
                    signIN = false;
                    firstSelected = false;
                }
            #region Timer Management
            // The idle timer adds frame time only while timeOn is set and is zeroed otherwise.
            // timeOut latches true once the count passes TimeOutLimit and is never cleared here;
            // the states that use it clear it and zero the count when they move on. Example: a
            // 5000 ms limit at about 16.7 ms per frame trips after about 300 frames.
            if (timeOn)
                timeoutCount += ElapsedTimeMS;
            else
                timeoutCount = 0;
            if (timeoutCount > TimeOutLimit)
                timeOut = true;
            #endregion timeour

            #region howto controls


            //a
            bool AnormalPRESS = (gamers[veryFirst].controller_state[(int)control.k]);
            // An A press comes from controller_state at control.k of the veryFirst entry, and
            // Areleased says whether A was let go since the last accepted press. Most states
            // accept A only when both are true, then clear Areleased so a held button counts once.
            // Several states below recompute these locals from a different gamer or the raw pad.
            bool Areleased = (gamers[veryFirst].Areleased);

            #endregion how to controls

            #region find startButton

            // In the title and attract states, the first connected pad pressing Start, A
            // (control.k) or control.sk with the matching release flag set takes over the first
            // slot. Its player_num is swapped with that of gamers[0], and veryFirst is set to 0.
            // Example: a press on pad Three while gamers[0] holds One gives gamers[0] Three and
            // the pressing entry One.
            if (Gstate == GameState.Started || Gstate == GameState.Intro || Gstate == GameState.Bios ||
                Gstate == GameState.TopScores || Gstate == GameState.FMV || Gstate == GameState.StartScreen)
            {
                foreach (player gamer in gamers)
                {
                    // GamePad.GetState is read per gamer only for IsConnected; the button tests
                    // use the gamer's own controller_state. The break stops at the first match, so
                    // if several pads press in one frame, the earliest in gamers wins.
                    if (GamePad.GetState(gamer.player_num).IsConnected)
                        if (
                            (gamer.controller_state[(int)control.start] && gamer.StartReleased) ||
                            (gamer.controller_state[(int)control.k] && gamer.Areleased) ||
                            (gamer.controller_state[(int)control.sk] && gamer.Breleased)
                           )
                        {
                            // There is no swap when the pressing pad already belongs to gamers[0].
                            // In that case veryFirst is left as it was.
                            if (gamer.player_num != gamers[0].player_num)
                            {
                                PlayerIndex tempPlayerIndex = gamers[0].player_num;
                                gamers[0].player_num = gamer.player_num;
                                gamer.player_num = tempPlayerIndex;
                                veryFirst = 0;
                            }
                            break;
                        }
                }
            }
            else if (Gstate != GameState.PauseMenu)
            {
                // In every other state except PauseMenu, the first active gamer with a
                // released-then-pressed Start, or any control.guide press, becomes
                // StartPressedPlayerNum. Because PauseMenu is left out, the gamer who owns the
                // pause menu stays fixed while it is open.
                for (int i = 0; i < gamers.Length; i++)
                {
                    if (gamers[i].active)
                    {
                        //is this controller or keywboard starting
                        startPressed = gamers[i].controller_state[(int)control.start];

                        //have they released the start button after the first "hit"
                        startRelease = gamers[i].StartReleased;

                        // controller_state[(int)control.guide] on its own also counts as a Start press, with no
                        // release needed.
                        if ((startPressed && startRelease) || gamers[i].controller_state[(int)control.guide])
                        {
                            // If no gamer matches, StartPressedPlayerNum keeps its old value.
                            // startPressed and startRelease then hold the values of the last
                            // active gamer checked.
                            StartPressedPlayerNum = i;
                            break;
                        }
                    }
                }
            }

            #endregion

            // Each case handles one state. A case that changes Gstate takes effect on the next
            // frame, because the switch runs once per Update.
            switch (Gstate)
            {
                #region game state cases
                case GameState.Booting:

                    // Booting waits for both the idle timeout and resourceLoadDone. It then moves
                    // to LoadTextures with a 5000 ms limit and freshly generated data. Clearing
                    // gamers[0].StartReleased makes a Start held since boot need a release before
                    // it counts.
                    if (timeOut && resourceLoadDone)
                    {
                        try
                        {
                            gamers[0].StartReleased = false;
                            Gstate = GameState.LoadTextures;
                            TimeOutLimit = 5000f;
                            timeoutCount = 0;
                            GenerateData();
                            timeOut = false;
                        }
                        catch (Exception dd)
                        {
                            throw dd;
                        }
                    }
                    break;
                // LoadTextures plays the logo cue once and moves to Started on the next frame,
                // where the 5000 ms limit set by Booting applies.
                case GameState.LoadTextures:
                    try
                    {
                        logoCue.Play();
                        Gstate = GameState.Started;
                    }
                    catch (Exception cc)
                    {
                        throw cc;
                    }
                    break;
                // PreGame runs the 3000 ms countdown set by Loading. The stage, camera and both
                // weather layers update, and the match begins when the countdown ends.
                case GameState.PreGame:
                    PlayMusic(ref gmusic, bg_name);
                    matchTimer.Update(ref gameTime);
                    // The foreground follows the camera at half speed. Example: a totalview width
                    // of 1280 and a camera 100 to the right of cameraCenter give foreX = 640 - 150
                    // + 50 = 540. foreY is -300 plus half the vertical offset.
                    foreX = (int)(totalview.Width / 2 - 150 + ((playCamera.myCamera.X - playCamera.cameraCenter.X) * .5));
                    foreY = (int)(-300 + ((playCamera.myCamera.Y - playCamera.cameraCenter.Y) * .5));


                    p1.Update();
                    playCamera.Update(ref gamers);
                    myWeather.Update(ref gameTime);
                    myWeatherLayer2.Update(ref gameTime);

                    // When the countdown ends, the same matchTimer is reused for the match. Versus
                    // uses userMatchTime seconds, so 120 gives 120000 ms, and every other type
                    // gets 2 * 60 * 1000 = 120000 ms. The pause menu is built now so PauseMenu has
                    // items the first time it opens; Practice gets its own menu with positions 0
                    // to 5.
                    if (matchTimer.TimerDone())
                    {
                        if (Gtype != GameType.Versus)
                            matchTimer.SetTimer(2 * 60 * 1000);
                        else
                            matchTimer.SetTimer(userMatchTime * 1000);
                        matchTimer.StartTimer();
                        PlaySound(ref ready, "fight", ref SBank);
                        if(Gtype == GameType.Practice)
                            CreatePracticePauseMenu();
                        else
                            CreatePauseMenu();
                        Gstate = GameState.PlayGame;
             

                    }

                    break;

                // LoadPrelude loads the story cue, background, picture and text for
                // single_player_Name in one frame, then shows them in Prelude. smusic is stopped
                // first, so it must already hold a cue from the select screen.
                case GameState.LoadPrelude:

                    smusic.Stop(AudioStopOptions.Immediate);
                    emusic = m_SoundBank.GetCue("story");
                    titleimage = content.Load<Texture2D>(@"Content\backgrounds\story_bg");
                    ending = content.Load<Texture2D>(@"Content\graphics\story" + "\\" + single_player_Name);
                    endingText = DoOpenFile(StorageContainer.TitleLocation + "\\" + "Content" + "\\" + "text" + "\\" +
                        "story" + "\\" + single_player_Name + "_story.txt");
                    Gstate = GameState.Prelude;
                    TimeOutLimit = 10000f;
                    timeoutCount = 0;
                    timeOut = false;
                    break;

                case GameState.Prelude:
                    PlayMusic(ref emusic, "story");
                    // Prelude loops the story cue and leaves only on Start or A. The select music
                    // starts again and Loading follows; Loading starts the loader thread when
                    // CreateNewThread is set.
                    if ((startPressed && startRelease) || (AnormalPRESS && Areleased))
                    {
                        PlaySound(ref selected, "selected", ref SBank);
                        PlayMusic(ref smusic, "selmusic");
                        AnormalPRESS = false;
                        Gstate = GameState.Loading;
                        TimeOutLimit = 5000f;
                        timeoutCount = 0;
                        timeOut = false;
                        emusic.Stop(AudioStopOptions.Immediate);
                    }
                    break;


                case GameState.PlayGame:
                    try
                    {
                       
                        PlayMusic(ref gmusic, bg_name);
                        // paused is still set when play resumes from PauseMenu. Clearing it here
                        // and quieting projectiles runs once per resume, and it also lets the
                        // Start check below pause again.
                        if (paused)
                        {
                            paused = false;
                            QuietAllProjectiles();
                        }
                        // Player-against-player collisions run only when stimer is done or a super
                        // combo is on, so they are skipped during the 1000 ms freeze after a
                        // super. player1 always checks the other three; players 2 to 4 check only
                        // when active. OnCollision2 is called for each ordered pair, so each pair
                        // is checked from both sides.
                        if (stimer.TimerDone() || SuperComboON)
                        {

                            player1.OnCollision2(ref player2);
                            player1.OnCollision2(ref player3);
                            player1.OnCollision2(ref player4);

                            if (player2.active)
                            {
                                player2.OnCollision2(ref player1);
                                player2.OnCollision2(ref player3);
                                player2.OnCollision2(ref player4);
                            }

                            if (player3.active)
                            {
                                player3.OnCollision2(ref player1);
                                player3.OnCollision2(ref player2);
                                player3.OnCollision2(ref player4);
                            }

                            if (player4.active)
                            {
                                player4.OnCollision2(ref player1);
                                player4.OnCollision2(ref player2);
                                player4.OnCollision2(ref player3);
                            }
                        }

                        // Stage collision runs for each active gamer. TAG marks a knocked-out
                        // gamer as already counted, so num_playing drops once per KO. Example:
                        // four fighters with three knocked out give num_playing 1.
                        for (int i = 0; i < gamers.Length; i++)
                            if (gamers[i].active)
                            {
                                p1.OnCollision(ref gamers[i]);
                                if (gamers[i].KO && !gamers[i].TAG)
                                {
                                    gamers[i].TAG = true;
                                    num_playing--;
                                }
                            }

                        // Platforms, camera, foreground offset, viewport copy, both audio engines,
                        // the HUD and weather all update every frame of the match, including
                        // frames of a super freeze.
                        p1.Update();
                        playCamera.Update(ref gamers);
                        foreX = (int)(totalview.Width / 2 - 150 + ((playCamera.myCamera.X - playCamera.cameraCenter.X) * .5));
                        foreY = (int)(-300 + ((playCamera.myCamera.Y - playCamera.cameraCenter.Y) * .5));
                        mainViewport = graphics.GraphicsDevice.Viewport;
                        m_AudioEngine.Update();
                        AEngine.Update();
                        gamedisplay.Update(ref gamers);
                        myWeather.Update(ref gameTime);
                        myWeatherLayer2.Update(ref gameTime);
                        // A fresh Start press pauses using the same move-list build as the Guide
                        // pause at the top of Update. Music is not paused here; PauseMenu pauses
                        // gmusic on its first frame.
                        if ((startPressed && startRelease) && !paused)
                        {
                            paused = true;
                            endingText = DoOpenFile(StorageContainer.TitleLocation + "\\" + "Content" + "\\" + "text" +
                                                    "\\" + "bios" + "\\" + gamers[StartPressedPlayerNum].character +
                                                    "_bios.txt");
                            endingText = endingText.Substring(endingText.IndexOf("Moves"),
                                                              endingText.Length - endingText.IndexOf("Moves"));
                            string[] pieces = endingText.Split('\n');
                            endingText = "";
                            for (int i = 0; i < pieces.Length; i++)
                            {
                                if (EASY_MODE == 1)
                                {
                                    string[] temp = pieces[i].Split(',');
                                    if (temp.Length > 1)
                                        pieces[i] = temp[temp.Length - 1];
                                }

                                endingText += pieces[i] + "\n";
                            }
                            foreach (player human in gamers)
                                human.PauseSounds(true);
                            myWeather.PauseSounds(true);
                            Gstate = GameState.PauseMenu;
                            ending = content.Load<Texture2D>(@"Content\graphics\controller\xbox_controller");
                        }

                        // victoryTimer is updated every frame, so the delay started at a win
                        // counts down while the match scene keeps running. matchTimer stops
                        // counting once match_victory is set.
                        victoryTimer.Update(ref gameTime);

                        if (!match_victory)
                            matchTimer.Update(ref gameTime);
                        //check for battle victories here
                        if (num_playing == 1 && Gtype == GameType.Versus)
                        {

                            // A Versus match ends as soon as one fighter is left. The survivor is
                            // the active, not-KO gamer, and winner is its array index cast to
                            // PlayerIndex, which is then cast back to index gamers. The winner
                            // banks score_now and gains a win. Setting num_playing to 0 and
                            // match_victory keeps both end checks from running again.
                            match_victory = true;
                            for (int i = 0; i < gamers.Length; i++)
                                if (gamers[i].active && !gamers[i].KO)
                                {
                                    gamers[i].WIN = true;
                                    winner = (PlayerIndex) i;
                                }
                            playCamera.LookAt(ref gamers[(int) winner]);
                            gamers[(int) winner].score_total += gamers[(int) winner].score_now;
                            gamers[(int) winner].wins = (gamers[(int) winner].wins +1);
                            victoryTimer.StartTimer();
                            num_playing = 0;
                        }

                        if (Gtype == GameType.Single || Gtype == GameType.Versus || Gtype == GameType.TeamVS)
                        {

                            // For Single, Versus and TeamVS the match also ends when matchTimer
                            // runs out, one fighter is left, or no entry in Humans passes
                            // IsHumanAlive. match_victory allows only one end per match, so a
                            // Versus win found above is not counted twice.
                            if ((matchTimer.TimerDone() || num_playing == 1 ||!Humans.Exists(IsHumanAlive)) &&
                                !match_victory)
                            {
                                // PickWinner chooses the winner. The winner gets the win cue with
                                // the sound effect volume, pitch and pan, a win, and the camera. A
                                // human winner advances roster_Position, which Victory compares
                                // with 11, and banks score_now. An AI winner sets
                                // single_player_Defeated and sets single_player_Name to "nobody",
                                // and Victory turns that into the Continue screen.
                                winner = (PlayerIndex) PickWinner(ref gamers);
                                gamers[(int) winner].WIN = true;
                                playCamera.LookAt(ref gamers[(int) winner]);
                                gamers[(int) winner].winCue.Play(soundFXVolume, soundFXPitch, soundFXPan);
                                gamers[(int) winner].wins = (gamers[(int) winner].wins + 1);
                                match_victory = true;
                                victoryTimer.StartTimer();
                                num_playing = 0;
                                if (!gamers[(int) winner].AI)
                                {
                                    roster_Position++;
                                    gamers[(int) winner].score_total += gamers[(int) winner].score_now;
                                }
                                else
                                {
                                    single_player_Defeated = true;
                                    single_player_Name = "nobody";
                                }
                            }
                        }

                        // Once the victory delay ends, match music and every player's fireball
                        // sounds stop, and all super flags are cleared, so no super carries into
                        // Victory. The "winner" sound plays as the state changes.
                        if (victoryTimer.TimerDone() && match_victory)
                        {
                            //load end screen for victory sequence
                            if (gmusic.IsPlaying)
                                gmusic.Stop(AudioStopOptions.Immediate);

                            foreach (var player in gamers)
                            {
                                player.StopFireballSoundFX();
                                player.superComboOn = false;
                            }
                            SuperComboON = false;

                            PlaySound(ref ready, "winner", ref SBank);
                            Gstate = GameState.Victory;
                        }

                        // A super combo takes priority: each frame the camera zooms to the gamer
                        // with superComboOn, the last one in array order if several. A plain
                        // super, flagged by SuperON, starts a 1000 ms stimer freeze once, clears
                        // the supered flag and points the camera at that gamer. SuperON is then
                        // cleared so this runs once per super.
                        if (SuperComboON)
                        {
                            for (int i = 0; i < gamers.Length; i++)
                                if (gamers[i].superComboOn)
                                    playerSUPER_Index = i;

                            playCamera.SetZoomSpeed(.02f, 16);
                            playCamera.LookAt(ref gamers[playerSUPER_Index]);
                        }
                        else if (SuperON)
                        {
                            stimer.SetTimer(1000);
                            for (int i = 0; i < gamers.Length; i++)
                            {
                                if (gamers[i].supered)
                                {
                                    playerSUPER_Index = i;
                                    gamers[i].supered = false;
                                }
                            }
                            stimer.StartTimer();
                            playCamera.SetZoomSpeed(.02f, 16);
                            playCamera.LookAt(ref gamers[playerSUPER_Index]);
                            SuperON = false;
                        }

                        // stimer is advanced after it may have been started above, so a freeze
                        // starting this frame already counts this frame's time.
                        stimer.Update(ref gameTime);
                    }
                    catch (Exception cc)
                    {
                        throw cc;
                    }
                    break;

                case GameState.PauseMenu:

                    // gmusic is paused on every frame in this state. All input comes from
                    // StartPressedPlayerNum, the gamer who paused. A requires a release, while B
                    // reads the raw gamepad B button and is paired with Breleased below.
                    if (gmusic.IsPlaying)
                        gmusic.Pause();

                    // t1 is a repeat delay: while up or down is held, the cursor moves at most
                    // once per t1 period, and only when neither sub-page is open. Here leftPRESS
                    // and rightPRESS carry up and down.
                    t1.Update(ref gameTime);

                    //a
                    AnormalPRESS = (gamers[StartPressedPlayerNum].controller_state[(int)control.k]) && (gamers[StartPressedPlayerNum].Areleased);

                    //b
                    bool BnormalPRESS = (gamers[StartPressedPlayerNum].currentState.Buttons.B == ButtonState.Pressed);
                    bool Breleased = (gamers[StartPressedPlayerNum].Breleased);

                    //left
                    bool leftPRESS = (gamers[StartPressedPlayerNum].controller_state[(int)control.up]) ||
                                     (gamers[StartPressedPlayerNum].controller_state[(int)control.dup]);

                    //right
                    bool rightPRESS = (gamers[StartPressedPlayerNum].controller_state[(int)control.down]) ||
                                      (gamers[StartPressedPlayerNum].controller_state[(int)control.ddown]);

                    // Menu items are updated with the cursor value from before this frame's move,
                    // so a highlight change shows on the next frame.
                    for (int i = 0; i < myStartMenu[0].Count; i++)
                        myStartMenu[0][i].Update(startMenuPosition, ref gameTime);

                    int previousPosition = startMenuPosition;

                    if (!showController && !ShowMoves && t1.TimerDone())
                    {
                        t1.StartTimer();
                        // The cursor is clamped, not wrapped. limit is the last index: 3 for the
                        // normal pause menu, 5 for practice, and 1 for the yes/no question when
                        // AskAgain is set, which overrides both. Example: in practice at 5, down
                        // stays 5; at 0, up stays 0.
                        int limit = 3;
                        if(Gtype == GameType.Practice)
                            limit = 5;
                        if(AskAgain)
                            limit = 1;
                        if (leftPRESS)
                            startMenuPosition--;
                        else if (rightPRESS)
                            startMenuPosition++;

                        if (startMenuPosition < 0)
                            startMenuPosition = 0;
                        else if (startMenuPosition > limit)
                            startMenuPosition = limit;
                        // The menu sound plays only when the clamp lets the position change, so
                        // pushing against either end is silent.
                        if (previousPosition != startMenuPosition)
                            PlaySound(ref menu_Selection, "menu", ref SBank);
                    }

                    // B steps back one level: controller page, then move list, then the confirm
                    // question (rebuilding the right pause menu), and only at the top level does
                    // it resume play with the cursor at 0. Breleased is cleared after any of
                    // these, so one press does one step.
                    if (BnormalPRESS && Breleased)
                    {
                        if (showController)
                        {
                            showController = false;
                            PlaySound(ref exitMenu, "exit", ref SBank);
                        }
                        else if (ShowMoves)
                        {
                            ShowMoves = false;
                            PlaySound(ref exitMenu, "exit", ref SBank);
                        }
                        else if (AskAgain)
                        {
                            DeleteMenu(ref myStartMenu);
                            AskAgain = false;
                            if(Gtype == GameType.Practice)
                                CreatePracticePauseMenu();
                            else
                                CreatePauseMenu();
                            PlaySound(ref exitMenu, "exit", ref SBank);
                        }
                        else
                        {
                            startMenuPosition = 0;
                            Gstate = GameState.PlayGame;
                            PlaySound(ref menu_Selection, "selected", ref SBank);
                        }
                        gamers[StartPressedPlayerNum].Breleased = false;

                    }

                    // A acts on the current position. The select sound is skipped while the
                    // controller page or move list is open.
                    if (AnormalPRESS)
                    {
                        if(!showController &&!ShowMoves)
                            PlaySound(ref selected, "selected", ref SBank);
                        // In the confirm question, yes goes to the title and clears every gamer's
                        // Areleased. No rebuilds the pause menu for the game type and puts the
                        // cursor back at 0.
                        if (AskAgain)
                        {
                            AskAgain = false;
                            if (startMenuPosition == (int)menu_continue_items.MENU_YES)
                            {
                                Gstate = GameState.QuitToMain;
                                DeleteMenu(ref myStartMenu);
                                foreach(var player in gamers)
                                    player.Areleased = false;
                            }
                            else
                            {
                                DeleteMenu(ref myStartMenu);
                                if (Gtype == GameType.Practice)
                                    CreatePracticePauseMenu();
                                else
                                    CreatePauseMenu();
                                startMenuPosition = 0;
                            }
                            gamers[StartPressedPlayerNum].Areleased = false;
                        }
                        else if (Gtype == GameType.Practice)
                        {
                            // Practice menu positions are: 0 resume, 1 move list, 2 controller
                            // page, 3 A.I. toggle, 4 back to the select screen, 5 end-game
                            // question. Positions 3 and 4 act only for gamers[0]; a press there by
                            // any other pauser does nothing.
                            switch (startMenuPosition)
                            {
                                case 0:
                                    QuietAllProjectiles();
                                    Gstate = GameState.PlayGame;
                                    break;
                                case 1:
                                    ShowMoves = true;
                                    break;
                                case 2: //show controller
                                    showController = true;
                                    break;
                                case 3: //practice_AI ON
                                    if (StartPressedPlayerNum != 0)
                                        break;
                                    // Turning A.I. off also calls ClearAI on each bot. The new
                                    // flag is then copied to every bot's AI field, and item 3's
                                    // label shows the new value.
                                    if (practice_AI_ON)
                                    {
                                        practice_AI_ON = false;
                                        myStartMenu[0][3].text = "A.I.: OFF";
                                        foreach (var bot in Bots)
                                            bot.ClearAI();
                                    }
                                    else
                                    {
                                        practice_AI_ON = true;
                                        myStartMenu[0][3].text = "A.I.: ON";
                                    }
                                    foreach (var bot in Bots)
                                        bot.AI = (practice_AI_ON);
                                    break;
                                case 4: //main menu
                                    if (StartPressedPlayerNum != 0)
                                        break;
                                    // Leaving for the select screen marks the single player as
                                    // defeated, destroys every active bot and deletes the pause
                                    // menu. QuitToSelect does the rest of the reset on the next
                                    // frame.
                                    single_player_Defeated = true;
                                    foreach(var bot in Bots)
                                        if(bot.active) bot.DestroyPlayer();
                                    DeleteMenu(ref myStartMenu);
                                    Gstate = GameState.QuitToSelect;
                                    break;
                                case 5: //endgame
                                    DeleteMenu(ref myStartMenu);
                                    AskAgain = true;
                                    CreateContinueMenu();
                                    break;
                            }
                        }
                        else
                        {
                            // The normal pause menu uses the pauseMenuItems values for continue,
                            // move list, controller page and quit. Quit opens the same yes/no
                            // question that practice uses.
                            switch (startMenuPosition)
                            {
                                case (int)pauseMenuItems.PAUSE_CONTINUE:
                                    Gstate = GameState.PlayGame;
                                    break;
                                case (int)pauseMenuItems.PAUSE_MOVE_LIST:
                                    ShowMoves = true;
                                    break;
                                case (int)pauseMenuItems.PAUSE_CONTROLLER: //show controller
                                    showController = true;
                                    break;
                                case (int)pauseMenuItems.PAUSE_QUIT: //cancel match
                                    DeleteMenu(ref myStartMenu);
                                    AskAgain = true;
                                    CreateContinueMenu();
                                    break;

                            }
                        }
                        // The pausing gamer's Areleased is cleared after any A press, so holding A
                        // does not repeat the choice.
                        gamers[StartPressedPlayerNum].Areleased = false;
                    }

                    break;
                // Victory loops the winner music each frame; what leaves the screen depends on the
                // game type.
                case GameState.Victory:
                    PlayMusic(ref gmusic, "winnerMusic");
                    switch (Gtype)
                    {
                        // In Versus only the winner's pad can leave, and only once t1 has run out.
                        // Trial mode returns to the title; otherwise play goes back to character
                        // select.
                        case GameType.Versus:
                            t1.Update(ref gameTime);
                            AnormalPRESS = (gamers[(int) winner].controller_state[(int)control.k]) && (gamers[(int) winner].Areleased);
                            leftPRESS = (gamers[(int) winner].controller_state[(int)control.up]) ||
                                        (gamers[(int) winner].controller_state[(int)control.dup]);

                            //right
                            rightPRESS = (gamers[(int) winner].controller_state[(int)control.down]) ||
                                         (gamers[(int) winner].controller_state[(int)control.ddown]);

                            if (t1.TimerDone())
                            {
                                t1.StartTimer();

                                if (AnormalPRESS)
                                {
                                    if (Guide.IsTrialMode)
                                        Gstate = GameState.QuitToMain;
                                    else
                                        Gstate = GameState.QuitToSelect;

                                    gamers[(int) winner].Areleased = false;
                                }
                            }
                            break;
                        // Single and TeamVS use the first slot's A press. A lost run goes to
                        // Continue with a 10000 ms countdown on matchTimer, and Continue reads
                        // that countdown for its automatic choice.
                        case GameType.Single:
                        case GameType.TeamVS:
                            t1.Update(ref gameTime);
                            AnormalPRESS = (AnormalPRESS && Areleased);

                            if (AnormalPRESS)
                            {
                                PlaySound(ref menu_Selection, "selected", ref SBank);
                                if (single_player_Defeated && (Gtype == GameType.Single || Gtype == GameType.TeamVS))
                                {
                                    DeleteMenu(ref myStartMenu);
                                    CreateContinueMenu();
                                    Gstate = GameState.Continue;
                                    matchTimer.SetTimer(10000);
                                    matchTimer.StartTimer();
                                    player1.Areleased = false;
                                    break;

                                }
                                
                                if (Gtype == GameType.Versus)
                                    Gstate = GameState.QuitToSelect;
                                else
                                {


                                    // Trial mode returns to the title and ends Update at once,
                                    // skipping the players' update and base.Update for this frame.
                                    if (Guide.IsTrialMode)
                                    {
                                        Gstate = GameState.QuitToMain;
                                        return;
                                    }

                                    // roster_Position reaches 11 after eleven human wins since
                                    // QuitToMain last zeroed it. Fewer wins go back to character
                                    // select for the next fight.
                                    if (roster_Position == 11)
                                    {

                                        // Unlocks depend on GameDifficulty, which Options keeps
                                        // between 1 and 8. Super mode needs TeamVS at 7 or 8, or
                                        // Single at 8; artwork needs 5 or more. Each unlock adds a
                                        // message to UnlockedList, which the Unlocked screen works
                                        // through after the ending.
                                        if (((Gtype == GameType.TeamVS && GameDifficulty > 6) || (Gtype == GameType.Single && GameDifficulty == 8)) && !sModeUnlocked)
                                        {
                                            sModeUnlocked = true;
                                            UnlockedList.Add("Super Mode Unlocked" + "\n\rCheck Options Menu");
                                        }
                                        if (GameDifficulty > 4 && !ArtworkUnlocked)
                                        {
                                            ArtworkUnlocked = true;
                                            UnlockedList.Add("ArtWork Unlocked" + "\n\rCheck Options Menu");
                                        }

                                        

                                        Gstate = GameState.LoadEnding;
                                        player1.Areleased = false;
                                        // Marks player1's character as cleared. Enum values 0 to
                                        // 10 are turned into names, lowercased and stripped of
                                        // hyphens, then compared with player1.character with its
                                        // hyphens removed, so character must already be lowercase
                                        // to match. clearCount counts all set entries, and exactly
                                        // 10 of the 11 adds the character unlock message once.
                                        int clearCount = 0;
                                        for (int index = 0; index <= 10; index++ )
                                        {
                                            if(((characters)index).ToString().ToLower().Replace("-","").Equals(player1.character.Replace("-","")))
                                                gameBeatList.cleared[index] = true;
                                            if (gameBeatList.cleared[index])
                                                clearCount++;
                                        }
                                        if(!BossUnlocked && clearCount == 10)
                                        {
                                          BossUnlocked = true; 
                                          UnlockedList.Add("Character " + "Yaatom Unlocked" + "\n\r");
                                        }

                                        // Progress is saved only when the Guide is hidden.
                                        if (!Guide.IsVisible)
                                            SaveGameProgress();
                                    }
                                    else
                                        Gstate = GameState.QuitToSelect;

                                }
                            }
                            break;
                    }
                    break;

                // Continue stops match music and gives the first slot a yes/no choice. The choice
                // is clamped to 0 and 1 and moves at most once per t1 period while matchTimer
                // counts down its 10 seconds.
                case GameState.Continue:
                    AnormalPRESS = (gamers[veryFirst].controller_state[(int)control.k]) && (gamers[veryFirst].Areleased);
                    if (gmusic.IsPlaying)
                        gmusic.Stop(AudioStopOptions.Immediate);
                    matchTimer.Update(ref gameTime);
                    t1.Update(ref gameTime);
                    leftPRESS = (gamers[veryFirst].controller_state[(int)control.up]) ||
                                     (gamers[veryFirst].controller_state[(int)control.dup]);

                    //right
                    rightPRESS = (gamers[veryFirst].controller_state[(int)control.down]) ||
                                      (gamers[veryFirst].controller_state[(int)control.ddown]);

                    if (t1.TimerDone() && !Guide.IsVisible)
                    {
                            int original = startMenuPosition;


                            t1.StartTimer();
                            if (leftPRESS)
                                startMenuPosition--;
                            else if (rightPRESS)
                                startMenuPosition++;

                            if (startMenuPosition < 0)
                                startMenuPosition = 0;
                            else if (startMenuPosition > 1)
                                startMenuPosition = 1;
                            if (original != startMenuPosition)
                                PlaySound(ref menu_Selection, "menu", ref SBank);

                            foreach (var t in myStartMenu[0].ToList())
                                t.Update(startMenuPosition, ref gameTime);
                    }

                    // A press on either option runs the same high-score save. The option is acted
                    // on later, once GuideTaskDone is set.
                    if (AnormalPRESS)
                    {
                        PlaySound(ref menu_Selection, "selected", ref SBank);
                        if(!Guide.IsVisible)
                            SaveHighScore();

                        switch (startMenuPosition)
                        {
                            case (int)menu_continue_items.MENU_YES: //reset arcade
                                break;
                            case (int)menu_continue_items.MENU_NO: //yes, "save and go to main menu"
                                break;
                        }
                        player1.Areleased = false;

                    }

                    // GuideTaskDone marks the save as done. Only then are the scores written and the
                    // chosen option followed, with 0 going to select and resetting scores, and 1
                    // going to the title.
                    if (GuideTaskDone && !Guide.IsVisible)
                    {
                        GuideTaskDone = false;
                        SaveHighScoreData();
                        switch (startMenuPosition)
                        {
                            case (int)menu_continue_items.MENU_YES: //go to start menu
                                foreach(var player in gamers)
                                    player.ResetScores();
                                Gstate = GameState.QuitToSelect;
                                break;
                            case (int)menu_continue_items.MENU_NO: //go to main menu
                                Gstate = GameState.QuitToMain;
                                break;
                        }
                        DeleteMenu(ref myStartMenu);
                        
                        break;

                    }
                    // When the countdown runs out, option 1 is forced and the save is started, as
                    // if chosen. The GuideTaskDone check above then applies that choice on a later
                    // frame.
                    if (matchTimer.TimerDone() && !Guide.IsVisible)
                    {
                        startMenuPosition = 1;
                        SaveHighScore();
                    }
                    

                    break;

                #endregion
                #region FMVMOFO tiem

                case GameState.Started:

                    try
                    {

                        // While the view is farther out than Z -2, each frame moves it .05 closer.
                        // From -6 that takes (6 - 2) / .05 = 80 frames.
                        if (viewMatrix.Translation.Z < -2)
                            if (gameTime.ElapsedRealTime.Milliseconds%16.666 >= 0)
                                viewMatrix *= Matrix.CreateTranslation(0, 0, .05f); //default = -6 zoom in -2


                        // quadEffect gets the gameinfo texture and the zooming view every frame
                        // this state lasts.
                        quad.SetSize(1f, 1f);
                        quadEffect.Texture = gameinfo;
                        quadEffect.View = viewMatrix;


                        // Nothing happens until either the idle timer runs out, or Start or A is
                        // pressed after the loader thread has finished. A timeout moves on even
                        // while threadLoadDone is still false.
                        if (!timeOut && ((((startPressed && startRelease) ||
                                          (AnormalPRESS && Areleased))) == false || !threadLoadDone))
                        {
                        }
                        else
                        {
                            // The view is reset to the default camera position, and the video
                            // starts if it is not already playing. FMV gets a 999000 ms idle
                            // limit, about 16.6 minutes.
                            viewMatrix = Matrix.CreateLookAt(new Vector3(0, 0, defaultZ), Vector3.Zero, Vector3.Up);
                            if (myVideoPlayer.State != MediaState.Playing && myVideoPlayer != null)
                            {
                                myVideoPlayer.Play(myVideo);
                                videoStarted = true;
                            }
                            Gstate = GameState.FMV;
                            TimeOutLimit = 999000f;
                            timeOut = false;
                            timeoutCount = 0;
                        }
                    }
                    catch (Exception cc)
                    {
                        throw cc;
                    }
                    break;
                #endregion
                // FMV ends when the video player stops, or on Start or A. The first slot's Start
                // and A release flags are cleared so the same press does not also act on
                // StartScreen, which gets a 52000 ms idle limit and the title picture and music.
                case GameState.FMV:

                    if ((myVideoPlayer.State == MediaState.Stopped) ||
                        (((startPressed && startRelease) || (AnormalPRESS && Areleased)) ==
                         true))
                    {
                        videoStarted = false;
              
                   
                        worldMatrix = Matrix.Identity;
                        if ((startPressed && startRelease) || (AnormalPRESS && Areleased))
                            PlaySound(ref selected, "selected", ref SBank);

                        gamers[veryFirst].StartReleased = false;
                        gamers[veryFirst].Areleased = false;
                        if (myVideoPlayer.State != MediaState.Stopped)
                            myVideoPlayer.Stop();
                        timeoutCount = 0;

                        viewMatrix = Matrix.CreateLookAt(new Vector3(0, 0, defaultZ), Vector3.Zero, Vector3.Up);
                        player1.StartReleased = false;
                        Gstate = GameState.StartScreen;
                        timeOut = false;
                        TimeOutLimit = 52000f;
                        titleimage = content.Load<Texture2D>(@"Content\graphics\titlescreen");
                        PlayMusic(ref startscreenCue, "startscreen");
                    }

                    break;
                // Intro stops the title music and waits for a press or its 35000 ms timeout. A
                // press returns to StartScreen with a 20000 ms limit. A timeout shows the bios of
                // arcade_Roster[bios_Pos] for 10000 ms.
                case GameState.Intro:
                    if (startscreenCue.IsPlaying)
                        startscreenCue.Stop(AudioStopOptions.Immediate);
                    if (!timeOut && (((startPressed && startRelease) ||
                                      (AnormalPRESS && Areleased))) == false)
                    {
                    }
                    else
                    {
                        gamers[veryFirst].StartReleased = false;
                        gamers[veryFirst].Areleased = false;
                        if (((startPressed && startRelease) || (AnormalPRESS && Areleased)))
                        {
                            PlaySound(ref selected, "selected", ref SBank);
                            Gstate = GameState.StartScreen;
                            timeOut = false;
                            TimeOutLimit = 20000f;
                            timeoutCount = 0;
                            titleimage = content.Load<Texture2D>(@"Content\graphics\titlescreen");
                            PlayMusic(ref startscreenCue, "startscreen");
                        }
                        else
                        {
                            Gstate = GameState.Bios;
                            TimeOutLimit = 10000f;
                            timeoutCount = 0;
                            timeOut = false;
                            ending = content.Load<Texture2D>(@"Content\graphics\select\" +
                                                             arcade_Roster[bios_Pos]);
                            endingText = DoOpenFile(StorageContainer.TitleLocation + "\\" +
                                                    "Content" + "\\" + "text" + "\\" + "bios" + "\\" +
                                                    arcade_Roster[bios_Pos] + "_bios.txt");
                            // Bios keeps the text before the first "moves", matched without regard
                            // to case; this is the part left out of the pause move list. The file
                            // must contain that word, or Substring gets -1.
                            endingText = endingText.Substring(0,
                                                              endingText.ToLower().IndexOf(
                                                                  "moves"));
                        }
                    }
                    break;
                case GameState.StartScreen:

                    // Here A and B come from the first slot's raw gamepad buttons rather than
                    // controller_state, and they replace the locals read at the top of Update.
                    // Start still uses the flags from the top.
                    AnormalPRESS = (gamers[veryFirst].currentState.Buttons.A == ButtonState.Pressed);
                    BnormalPRESS = (gamers[veryFirst].currentState.Buttons.B == ButtonState.Pressed);
                    Areleased = (gamers[veryFirst].Areleased);
                    Breleased = (gamers[veryFirst].Breleased);

                    if (emusic.IsPlaying)
                        emusic.Stop(AudioStopOptions.Immediate);

                    // An idle timeout moves on to Intro with the main story text, a 35000 ms
                    // limit, a reset view and the load music.
                    if (timeOut == true)
                    {
                        endingText = DoOpenFile(StorageContainer.TitleLocation + "\\" + "Content" + "\\" + "text" +
                                                "\\" + "mainStory.txt");
                        titleimage = content.Load<Texture2D>(@"Content\backgrounds\blue");
                        Gstate = GameState.Intro;
                        TimeOutLimit = 35000f;
                        timeOut = false;
                        timeoutCount = 0;
                        viewMatrix = Matrix.CreateLookAt(new Vector3(0, 0, defaultZ), Vector3.Zero, Vector3.Up);
                        PlayMusic(ref emusic, "load");
                    }
                    // A press unloads charContent. On the first press since the title was reached,
                    // it notes which pad pressed, and a pad different from oldPlayer clears the
                    // storage and sign-in flags so that pad gets its own sign-in and storage.
                    if ((startPressed && startRelease) || (AnormalPRESS && Areleased))
                    {
                        try
                        {
                            charContent.Unload();
                            PlaySound(ref selected, "selected", ref SBank);
                            gamers[veryFirst].StartReleased = false;
                            gamers[veryFirst].Areleased = false;
                            if (!firstSelected)
                            {
                                if (oldPlayer != (int) gamers[veryFirst].player_num)
                                {
                                    oldPlayer = (int) gamers[veryFirst].player_num;
                                    STORAGE_SELECTED = false;
                                    signIN = false;
                                }
                                firstSelected = true;
                            }

                            // timeOn false stops the idle timer while menus are shown, and
                            // CreateMainMenu builds the items StartMenu shows.
                            timeOn = false;
                            CreateMainMenu();

                            // With no storage chosen yet, a pad that is not signed in goes to the
                            // sign-in flow, and a signed-in pad goes straight to the device
                            // selector through GuideTaskDone.
                            if (!STORAGE_SELECTED)
                            {
                                // Gamer.SignedInGamers is copied with ToList before the loop. A
                                // gamer on this pad counts as signed in, and its gamertag is kept
                                // in gamerTAG.
                                bool signedIn = false;
                                foreach(var gamer in Gamer.SignedInGamers.ToList())
                                {
                                    if (gamer.PlayerIndex == gamers[veryFirst].player_num)
                                    {
                                        signedIn = true;
                                        gamerTAG = gamer.Gamertag;
                                    }
                                }

                                if (!signedIn && !Guide.IsVisible)
                                {
                                    signIN = true;
                                    wait = true;
                                }
                                else GuideTaskDone = true;
                            }
                            else Gstate = GameState.StartMenu;
                        }
                        catch (Exception cc)
                        {
                            throw cc;
                        }
                    }
                    // Sign-in takes several frames. With wait set and the pad not signed in, the
                    // sign-in Guide opens. Later frames, with wait cleared, check again: a pad
                    // still not signed in gets the "play without storage" question, and a
                    // signed-in pad hands over to the device selector through GuideTaskDone.
                    if (signIN)
                    {
                        try
                        {
                            if (!askStorage)
                            {
                                bool signedIn = false;
                                foreach(var gamer in Gamer.SignedInGamers.ToList())
                                {
                                    if (gamer.PlayerIndex == gamers[veryFirst].player_num)
                                    {
                                        signedIn = true;
                                        gamerTAG = gamer.Gamertag;
                                    }
                                }

                                if (!signedIn && !Guide.IsVisible && wait)
                                {
                                    // ShowSignIn(1, false) asks for one pane with online-only off.
                                    // The return ends the frame at once, without base.Update.
                                    Guide.ShowSignIn(1, false);
                                    wait = false;
                                    return;
                                }

                                foreach(var gamer in Gamer.SignedInGamers.ToList())
                                {
                                    if (gamer.PlayerIndex == gamers[veryFirst].player_num)
                                    {
                                        signedIn = true;
                                        gamerTAG = gamer.Gamertag;
                                    }
                                }
                                // If the player is still not signed in after the prompt, a "play
                                // without storage" question is shown. A accepts it and B offers
                                // sign-in again. A signed-in player leaves the sign-in flow.
                                if (!signedIn)
                                    askStorage = true;
                                else
                                {
                                    GuideTaskDone = true;
                                    signIN = false;
                                }
                            }
                            else
                            {
                                // In the question, A plays without storage: STORAGE_SELECTED is
                                // set with no device, data is generated fresh and StartMenu opens.
                                // B closes the question and sets wait, so the sign-in Guide opens
                                // again next frame. charContent was unloaded on the title press,
                                // so the video is loaded again into myVideo.
                                wait = false;
                                if (AnormalPRESS && Areleased)
                                {
                                    gamers[veryFirst].Areleased = false;
                                    STORAGE_SELECTED = true;
                                    GenerateData();
                                    wait = false;
                                    askStorage = false;
                                    signIN = false;
                                    GuideTaskDone = false;
                                    Gstate = GameState.StartMenu;
                                    break;

                                }
                                else if (BnormalPRESS && Breleased)
                                {
                                    gamers[veryFirst].Breleased = false;
                                    askStorage = false;
                                    wait = true;
                                    myVideo = charContent.Load<Video>(@"Content\graphics\video\introFMV");
                                }
                            }
                        }
                        catch (Exception cc)
                        {
                            throw cc;
                        }
                    }
      
                    // Runs once a pad is known to be signed in and no storage is chosen. wait is
                    // cleared here, which stops the sign-in prompt from reopening.
                    if (GuideTaskDone && !Guide.IsVisible &&!STORAGE_SELECTED)
                    {
                        wait = false;
                        try
                            {
                                // The device selector is asynchronous. It is opened once, and
                                // storageResult is polled each frame until it finishes.
                                if(!Guide.IsVisible && !GameSaveRequested)
                                  {
                                      GameSaveRequested = true;
                                      // The selector opens for gamers[0]'s pad index, which the
                                      // title-press swap set to the pad that pressed.
                                      storageResult = Guide.BeginShowStorageDeviceSelector(gamers[0].player_num, null, null);
                                  }


                                  if (GameSaveRequested)
                                  {
                                      if (storageResult.IsCompleted)
                                      {
                                          // and now you can retrieve the answer with EndShow... method
                                          device = Guide.EndShowStorageDeviceSelector(storageResult);
                                          // A cancelled selector returns null. The request is
                                          // cleared, and GuideTaskDone stays set, so the selector opens
                                          // again next frame.
                                          if (device == null)
                                          {
                                              GameSaveRequested = false;
                                              break;
                                          }
                                          // On a connected device, two saves are created and
                                          // loaded, the default one and gamesave.sav.
                                          // CheckCharacterCleared runs after both loads, and then
                                          // StartMenu opens.
                                          if (device.IsConnected)
                                          {
                                              GuideTaskDone = false;
                                              STORAGE_SELECTED = true;
                                              DoCreate(device);
                                              DoLoadGame(device);
                                              DoCreate(device, "gamesave.sav");
                                              DoLoadGame(device, "gamesave.sav");
                                              CheckCharacterCleared();
                                              GameSaveRequested = false;
                                              Gstate = GameState.StartMenu;
                                          }
                                          // A device that is not connected also leads to
                                          // StartMenu, with GuideTaskDone still set and
                                          // STORAGE_SELECTED still false.
                                          GameSaveRequested = false;
                                          Gstate = GameState.StartMenu;
                               
                                      }
                                  } 
                            }
                            catch (Exception)
                            {
                                // Any storage failure drops the request and sets GuideTaskDone again,
                                // so the selector is tried again next frame.
                                GameSaveRequested = false;
                                GuideTaskDone = true;
                                STORAGE_SELECTED = false;
                                break;
                            }
                    }
  

                    break;
                // On timeout the next roster entry is chosen, wrapping at CURRENT_ROSTER_TOT;
                // bios_Pos 10 with a total of 11 becomes 0. TopScores then shows the picture of
                // the character stored in gameDatum[0] for 10000 ms.
                case GameState.Bios:
                    if (timeOut)
                    {
                        bios_Pos++;
                        bios_Pos = bios_Pos % CURRENT_ROSTER_TOT;

                        string characterName = gameDatum[0].PlayerCharacterUsed;
                        // The saved name is lowercased only for this test. One name is swapped for
                        // its hyphenated asset name before the picture is loaded.
                        if (characterName.ToLower() == "jmaikbot")
                            characterName = "j-maik-bot";
                        ending = content.Load<Texture2D>(@"Content\graphics\select\" + characterName);
                        Gstate = GameState.TopScores;
                        TimeOutLimit = 10000f;
                        timeoutCount = 0;
                        timeOut = false;
                    }
                    else if (((startPressed && startRelease) || (AnormalPRESS && Areleased)))
                    {

                        // A press returns to the title with a 20000 ms limit, the title music and
                        // picture, and a freshly built main menu.
                        gamers[veryFirst].StartReleased = false;
                        gamers[veryFirst].Areleased = false;

                        PlayMusic(ref startscreenCue, "startscreen");
                        PlaySound(ref selected, "selected", ref SBank);
                        timeOut = false;
                        TimeOutLimit = 20000f;
                        timeoutCount = 0;
                        titleimage = content.Load<Texture2D>(@"Content\graphics\titlescreen");
                        CreateMainMenu();
                        Gstate = GameState.StartScreen;

                    }

                    break;
                case GameState.TopScores:

                    // TopScores closes the attract loop. A timeout goes back to Started with a
                    // 5000 ms limit and the logo sound. A press goes to the title the same way
                    // Bios does.
                    if (timeOut)
                    {
                        Gstate = GameState.Started;
                        TimeOutLimit = 5000f;
                        timeoutCount = 0;
                        timeOut = false;
                        startscreenCue.Stop(AudioStopOptions.Immediate);
                        PlaySound(ref logoCue, "logo");
                    }
                    else if (((startPressed && startRelease) || (AnormalPRESS && Areleased)))
                    {
                        gamers[veryFirst].StartReleased = false;
                        gamers[veryFirst].Areleased = false;

                        PlayMusic(ref startscreenCue, "startscreen");
                        PlaySound(ref selected, "selected", ref SBank);
                        timeOut = false;
                        TimeOutLimit = 20000f;
                        timeoutCount = 0;
                        titleimage = content.Load<Texture2D>(@"Content\graphics\titlescreen");
                        CreateMainMenu();
                        Gstate = GameState.StartScreen;

                    }
                    break;
                // SelectScreen passes gamers, time, game type, state, background and player count
                // to s_screen by reference, so s_screen sets the next state and match settings
                // itself.
                case GameState.SelectScreen:
                    if (startscreenCue.IsPlaying)
                        startscreenCue.Stop(AudioStopOptions.Immediate);
                    PlayMusic(ref smusic, "selmusic");
                    s_screen.Update(ref gamers, ref gameTime, ref Gtype, ref Gstate, ref current_bg, ref num_playing);
                    break;

                // Ending loops the ending music and waits for Start or A. Single at difficulty 8
                // shows the master picture and text first. Otherwise any waiting unlock messages
                // are shown, and with none the credits start.
                case GameState.Ending:
                    PlayMusic(ref emusic, "ending");

                    if (((startPressed && startRelease) || (AnormalPRESS && Areleased)))
                    {

                        player1.StartReleased = false;
                        gamers[veryFirst].StartReleased = false;
                        gamers[veryFirst].Areleased = false;


                        if (GameDifficulty == 8 && Gtype == GameType.Single)
                        {
                            ending = content.Load<Texture2D>(@"Content\graphics\bailey");
                            endingText = DoOpenFile(StorageContainer.TitleLocation + "\\" + "Content" + "\\" + "text"
                                                    + "\\" + "master.txt");
                            Gstate = GameState.Master;
                        }
                        else if (UnlockedList.Count > 0)
                        {
                            PlaySound(ref logoCue, "logo");
                            Gstate = GameState.Unlocked;
                        }
                        else
                        {
                            if (emusic.IsPlaying)
                                emusic.Stop(AudioStopOptions.Immediate);
                            // The credits get a 150000 ms limit. creditPos starts at the back
                            // buffer height, one screen down, and Credits scrolls it up.
                            timeOut = false;
                            TimeOutLimit = 150000f;
                            timeoutCount = 0;
                            if (smusic.IsPlaying)
                                smusic.Stop(AudioStopOptions.Immediate);
                            gmusic = m_SoundBank.GetCue("credits");
                            creditPos = graphics.PreferredBackBufferHeight;
                            endingText = DoOpenFile(StorageContainer.TitleLocation + "\\" + "Content" + "\\" + "text"
                                                    + "\\" + "credits.txt");
                            PlayMusic(ref gmusic, "credits");
                            Gstate = GameState.Credits;
                        }
                    }
                    break;
                case GameState.Unlocked:
                    PlayMusic(ref emusic, "ending");

                    if (((startPressed && startRelease) || (AnormalPRESS && Areleased)))
                    {

                        // Each press removes the last message in UnlockedList. The press that
                        // empties the list starts the credits, so two unlocks take two presses.
                        UnlockedList.RemoveAt(UnlockedList.Count-1);
                        if (UnlockedList.Count > 0)
                        {

                            player1.Areleased = false;
                            gamers[veryFirst].StartReleased = false;
                            gamers[veryFirst].Areleased = false;

                            player1.StartReleased = false;
                           

                            PlaySound(ref logoCue, "logo");
                        }
                        else
                        {
                            player1.Areleased = false;
                            gamers[veryFirst].StartReleased = false;
                            gamers[veryFirst].Areleased = false;

                            player1.StartReleased = false;
                            

                            if (emusic.IsPlaying)
                                emusic.Stop(AudioStopOptions.Immediate);
                            timeOut = false;
                            TimeOutLimit = 150000f;
                            timeoutCount = 0;
                            if (smusic.IsPlaying)
                                smusic.Stop(AudioStopOptions.Immediate);
                            gmusic = m_SoundBank.GetCue("credits");
                            creditPos = graphics.PreferredBackBufferHeight;
                            endingText = DoOpenFile(StorageContainer.TitleLocation + "\\" + "Content" + "\\" + "text"
                                                    + "\\" + "credits.txt");
                            PlayMusic(ref gmusic, "credits");
                            Gstate = GameState.Credits;

                        }

                    }
                    break;
                // Master shows the master text and then goes to Unlocked if messages are waiting,
                // or to credits set up as in Ending.
                case GameState.Master:
                    PlayMusic(ref emusic, "ending");

                    if (((startPressed && startRelease) || (AnormalPRESS && Areleased)))
                    {

                        player1.Areleased = false;
                        gamers[veryFirst].StartReleased = false;
                        gamers[veryFirst].Areleased = false;

                        player1.StartReleased = false;

                        if (UnlockedList.Count > 0)
                        {

                            player1.Areleased = false;
                            gamers[veryFirst].StartReleased = false;
                            gamers[veryFirst].Areleased = false;

                            player1.StartReleased = false;


                            PlaySound(ref logoCue, "logo");
                            Gstate = GameState.Unlocked;
                        }
                        else
                        {
                            if (emusic.IsPlaying)
                                emusic.Stop(AudioStopOptions.Immediate);
                            timeOut = false;
                            TimeOutLimit = 150000f;
                            timeoutCount = 0;
                            if (smusic.IsPlaying)
                                smusic.Stop(AudioStopOptions.Immediate);
                            gmusic = m_SoundBank.GetCue("credits");
                            creditPos = graphics.PreferredBackBufferHeight;
                            endingText = DoOpenFile(StorageContainer.TitleLocation + "\\" + "Content" + "\\" + "text"
                                                    + "\\" + "credits.txt");
                            PlayMusic(ref gmusic, "credits");
                            Gstate = GameState.Credits;

                        }

                    }
                    break;
                case GameState.Credits:
                    // creditPos moves up .05 units per millisecond of frame time, so 16 ms gives
                    // 0.8. ElapsedRealTime.Milliseconds is only the milliseconds part, 0 to 999.
                    creditPos -= ((gameTime.ElapsedRealTime.Milliseconds) * .05f);
                    // Credits end on timeout or Start only, not on A. The high-score save starts
                    // when the Guide is hidden, and creditsEnded then waits below for
                    // GuideTaskDone before going to the title.
                    if (timeOut || (startPressed && startRelease))
                    {

                        player1.StartReleased = false;


                        timeOut = false;
                        timeoutCount = 0;
                        TimeOutLimit = 20000f;
                        if(!Guide.IsVisible)
                            SaveHighScore();
                        creditsEnded = true;
                    }
                    if (creditsEnded)
                        if (GuideTaskDone && !Guide.IsVisible)
                        {
                            SaveHighScoreData();
                            titleimage = content.Load<Texture2D>(@"Content\graphics\titlescreen");
                            creditsEnded = false;
                            Gstate = GameState.QuitToMain;
                            GuideTaskDone = false;

                        }
                    break;
                // LoadEnding loads the ending cue, picture, background and text of
                // single_player_Name in one frame. It also restarts the idle timer with a 30000 ms
                // limit and stops match music before Ending.
                case GameState.LoadEnding:
                    emusic = m_SoundBank.GetCue("ending");
                    ending = content.Load<Texture2D>(@"Content\endings" + "\\" + single_player_Name);
                    titleimage = content.Load<Texture2D>(@"Content\backgrounds\ending_bg");
                    endingText = DoOpenFile(StorageContainer.TitleLocation + "\\" + "Content" + "\\" + "text" + "\\" +
                                            "endings" + "\\" + single_player_Name + "_ending.txt");
                    timeOn = true;
                    timeoutCount = 0;
                    TimeOutLimit = 30000f;
                    timeOut = false;
                    if (gmusic.IsPlaying)
                        gmusic.Stop(AudioStopOptions.Immediate);
                    Gstate = GameState.Ending;
                    break;

                case GameState.Loading:
                    try
                    {

                        // CreateNewThread makes the loader thread start once per load; t1 here
                        // only times the loading dots.
                        if (CreateNewThread)
                        {
                            CreateNewThread = false;
                            t1.StartTimer();

                            NewThread();
                        }


                        t1.Update(ref gameTime);
                        if (t1.TimerDone())
                        {
                            // After a reset to "Loading" (7 characters) up to three dots are
                            // added. The fourth makes 11 characters, which is over 10, so the text
                            // resets.
                            loadString += ".";
                            if (loadString.Length > 10)
                                loadString = "Loading";
                            t1.StartTimer();
                        }
                        // loadingSize grows by .001 per frame while loading and is set back to 1
                        // when done.
                        loadingSize += .001f;

                        PlayMusic(ref smusic, "selmusic");

                        // When the thread reports done, the select music stops, the camera resets,
                        // and matchTimer starts the 3000 ms countdown that PreGame waits on.
                        if (threadLoadDone)
                        {
                            loadString = "Loading";
                            StopMusic(ref smusic, "selmusic");
                            playCamera.Reset();
                            matchTimer.SetTimer(3000);
                            matchTimer.StartTimer();
                            PlaySound(ref ready, "ready", ref SBank);
                            Gstate = GameState.PreGame;
                            loadingSize = 1;
                        }
                    }
                    catch (Exception dd)
                    {
                        throw dd;
                    }
                    break;

                case GameState.StartMenu:
                    PlayMusic(ref startscreenCue, "startscreen");
                    if (emusic.IsPlaying)
                        emusic.Stop(AudioStopOptions.Immediate);

                    t1.Update(ref gameTime);
                    // A needs a release, and X (control.p) needs Xreleased. Back is control.sk or
                    // control.back and is checked against Breleased further down.
                    AnormalPRESS = (AnormalPRESS && Areleased);
                    bool XnormalPRESS = (gamers[veryFirst].controller_state[(int)control.p] && gamers[veryFirst].Xreleased);
                    bool yPRESS = (gamers[veryFirst].controller_state[(int)control.sk] || gamers[veryFirst].controller_state[(int)control.back]);
                    try
                    {
                        leftPRESS = false;
                        rightPRESS = false;

                        // The seven items wrap: up at 0 gives 6, and down at 6 gives 0. A sound
                        // plays on each move, and t1 allows one move per period.
                        if (t1.TimerDone())
                        {
                            //setup gamepad variables
                            leftPRESS = (gamers[veryFirst].controller_state[(int)control.up]) ||
                                             (gamers[veryFirst].controller_state[(int)control.dup]);

                            rightPRESS = (gamers[veryFirst].controller_state[(int)control.down]) ||
                                              (gamers[veryFirst].controller_state[(int)control.ddown]);

                            if (leftPRESS)
                            {
                                startMenuPosition--;
                                PlaySound(ref menu_Selection, "menu", ref SBank);
                            }
                            else if (rightPRESS)
                            {
                                startMenuPosition++;
                                PlaySound(ref menu_Selection, "menu", ref SBank);
                            }
                            if (startMenuPosition < 0)
                                startMenuPosition = 6;
                            else if (startMenuPosition > 6)
                                startMenuPosition = 0;
                            t1.StartTimer();
                        }
                        foreach (var t in myStartMenu[0].ToList())
                            t.Update(startMenuPosition, ref gameTime);

                        // In trial mode X opens the purchase offer page with its text and
                        // background.
                        if ((XnormalPRESS) && Guide.IsTrialMode)
                        {
                            PlaySound(ref menu_Selection, "selected", ref SBank);
                            try
                            {
                                Gstate = GameState.GameOffer;
                            }
                            catch (GamerPrivilegeException)
                            {
                                Gstate = GameState.ErrorPage;
                            }
                            endingText = DoOpenFile(StorageContainer.TitleLocation + "\\" + "Content" + "\\" +
                                                    "text" +
                                                    "\\" + "offer.txt");
                            ending = content.Load<Texture2D>(@"Content\backgrounds\offer");
                        }
                        // After the switch, every A choice deletes the main menu and clears
                        // Areleased. Choices that set needsModeMenu then go to ModeMenu, replacing
                        // the SelectScreen state some of them set. The mode cursor starts on the
                        // last chosen mode: 0 for beginner, 1 otherwise.
                        if (AnormalPRESS)
                        {

                            PlaySound(ref menu_Selection, "selected", ref SBank);
                            bool needsModeMenu = false;
                            switch (startMenuPosition)
                            {
                                case (int)startMenuItems.START_BATTLE: //single


                                    // Single does not set a state here. needsModeMenu sends it to
                                    // ModeMenu, which then leads to SelectScreen.
                                    LoadSelectionScreens();
                                    Gtype = GameType.Single;
                                    needsModeMenu = true;
                                    break;
                                case (int)startMenuItems.START_PRACTICE: //practice
                                    // Practice, team play and options are closed in trial mode and
                                    // show the offer page instead.
                                    if (!Guide.IsTrialMode)
                                    {
                                        Gstate = GameState.SelectScreen;
                                        LoadSelectionScreens();
                                        Gtype = GameType.Practice;
                                        needsModeMenu = true;
                                    }
                                    else
                                    {
                                        endingText = DoOpenFile(StorageContainer.TitleLocation + "\\" + "Content" + "\\" +
                                                        "text" +
                                                        "\\" + "offer.txt");
                                        ending = content.Load<Texture2D>(@"Content\backgrounds\offer");
                                        Gstate = GameState.GameOffer;
                                    }
                                    break;
                                case (int)startMenuItems.START_VERSUS: //versus
                                    Gstate = GameState.SelectScreen;
                                    LoadSelectionScreens();
                                    Gtype = GameType.Versus;
                                    needsModeMenu = true;
                                    break;
                                case (int)startMenuItems.START_ASSAULT: //multi-mode
                                    if (!Guide.IsTrialMode)
                                    {
                                        Gstate = GameState.SelectScreen;
                                        LoadSelectionScreens();
                                        Gtype = GameType.TeamVS;
                                        needsModeMenu = true;
                                    }
                                    else
                                    {
                                        endingText = DoOpenFile(StorageContainer.TitleLocation + "\\" + "Content" + "\\" +
                                                        "text" +
                                                        "\\" + "offer.txt");
                                        ending = content.Load<Texture2D>(@"Content\backgrounds\offer");
                                        Gstate = GameState.GameOffer;
                                    }
                                    break;
                                // How to play starts its scroll at view.Top and loads the
                                // instruction text into endingText.
                                case (int)startMenuItems.START_INSTRUAL: //how to controls
                                    Gstate = GameState.HowToPlay;
                                    creditPos = view.Top;
                                    endingText = DoOpenFile(StorageContainer.TitleLocation + "\\" + "Content" + "\\" +
                                                            "text" +
                                                            "\\" + "instructions.txt");
                                    break;
                                case (int)startMenuItems.START_OPTION: //options
                                    if (!Guide.IsTrialMode)
                                    {
                                        Gstate = GameState.LoadOptions;
                                        Gtype = GameType.Options;
                                    }
                                    else
                                    {
                                        endingText = DoOpenFile(StorageContainer.TitleLocation + "\\" + "Content" + "\\" +
                                                      "text" +
                                                      "\\" + "offer.txt");
                                        ending = content.Load<Texture2D>(@"Content\backgrounds\offer");
                                        Gstate = GameState.GameOffer;
                                    }
                                    break;
                                // Quit in trial mode sets exitTrial, so back on the offer page
                                // then exits the game. Otherwise Quit shuts down on the next
                                // frame.
                                case (int)startMenuItems.START_QUIT: //quit
                                    if (Guide.IsTrialMode)
                                    {
                                        try
                                        {
                                            exitTrial = true;
                                            Gstate = GameState.GameOffer;
                                        }
                                        catch (GamerPrivilegeException)
                                        {
                                            Gstate = GameState.ErrorPage;
                                        }
                                        endingText = DoOpenFile(StorageContainer.TitleLocation + "\\" + "Content" + "\\" +
                                                     "text" +
                                                     "\\" + "offer.txt");
                                        ending = content.Load<Texture2D>(@"Content\backgrounds\offer");
                                    }
                                    else
                               
                                        Gstate = GameState.Quit;
                                    break;
                            }
                            DeleteMenu(ref myStartMenu);
                            gamers[veryFirst].Areleased = false;
                            if (needsModeMenu)
                            {
                                CreateModeMenu();
                                Gstate = GameState.ModeMenu;
                                if (BeginnerMODE)
                                    startMenuPosition = 0;
                                else
                                    startMenuPosition = 1;
                            }

                        }
                        // Back returns to the title with a 5000 ms idle limit and timeOn set, so
                        // the attract loop soon resumes if nobody presses. firstSelected is
                        // cleared so the next press notes its pad again.
                        if ((yPRESS) && (gamers[veryFirst].Breleased))
                        {
                            PlaySound(ref exitMenu, "exit", ref SBank);
                            DeleteMenu(ref myStartMenu);
                            ending = content.Load<Texture2D>(@"Content\graphics\controller\a_btn");
                            gamers[veryFirst].Areleased = false;
                            gamers[veryFirst].StartReleased = false;
                            firstSelected = false;
                            Gstate = GameState.StartScreen;
                            TimeOutLimit = 5000;
                            timeoutCount = 0;

                            timeOut = false;
                            timeOn = true;
                        }

                    }
                    catch (Exception)
                    {
                        // Any exception in the menu stops the select music, ends TitleBatch and
                        // falls back to the title screen.
                        if (smusic.IsPlaying)
                            smusic.Stop(AudioStopOptions.Immediate);
                        TitleBatch.End();
                        Gstate = GameState.StartScreen;
                    }
                    break;

                // ModeMenu offers beginner and standard, clamped to 0 and 1 with the same t1
                // repeat delay. A stores BeginnerMODE and goes on to SelectScreen.
                case GameState.ModeMenu:
                    AnormalPRESS = (gamers[veryFirst].controller_state[(int)control.k]) && (gamers[veryFirst].Areleased);
                    matchTimer.Update(ref gameTime);
                    t1.Update(ref gameTime);

                    foreach (var t in myStartMenu[0].ToList())
                        t.Update(startMenuPosition, ref gameTime);

                    leftPRESS = (gamers[veryFirst].controller_state[(int)control.up]) ||
                                     (gamers[veryFirst].controller_state[(int)control.dup]);

                    //right
                    rightPRESS = (gamers[veryFirst].controller_state[(int)control.down]) ||
                                      (gamers[veryFirst].controller_state[(int)control.ddown]);

                    if (t1.TimerDone() && !Guide.IsVisible)
                    {
                        int original = startMenuPosition;


                        t1.StartTimer();
                        if (leftPRESS)
                            startMenuPosition--;
                        else if (rightPRESS)
                            startMenuPosition++;

                        if (startMenuPosition < 0)
                            startMenuPosition = 0;
                        else if (startMenuPosition > 1)
                            startMenuPosition = 1;
                        if (original != startMenuPosition)
                            PlaySound(ref menu_Selection, "menu", ref SBank);
                        foreach (var t in myStartMenu[0].ToList())
                            t.Update(startMenuPosition, ref gameTime);

                    }

                    if (AnormalPRESS)
                    {
                        PlaySound(ref menu_Selection, "selected", ref SBank);
                        player1.Areleased = false;
                        switch (startMenuPosition)
                        {
                            case (int)menu_mode_items.MENU_EZ_MODE: //beginner mode
                                BeginnerMODE = true;
                                break;
                            case (int)menu_mode_items.MENU_STD_MODE: //v1 novice mode
                                BeginnerMODE = false;
                                break;
                        }
                        Gstate = GameState.SelectScreen;
                        DeleteMenu(ref myStartMenu);

                    }

                    break;
                // A opens the sign-in Guide with online-only set and returns to the title; back
                // returns to the title without it.
                case GameState.ErrorPage:
                    PlayMusic(ref startscreenCue, "startscreen");
                    AnormalPRESS = (AnormalPRESS && Areleased);
                    yPRESS = (gamers[veryFirst].controller_state[(int)control.sk] || gamers[veryFirst].controller_state[(int)control.back]);
                    if (AnormalPRESS && !Guide.IsVisible)
                    {
                        PlaySound(ref menu_Selection, "selected", ref SBank);
                        gamers[veryFirst].Areleased = false;
                        Guide.ShowSignIn(1, true);
                        Gstate = GameState.QuitToMain;
                    }
                    if ((yPRESS) && (gamers[veryFirst].Breleased))
                    {
                        PlaySound(ref exitMenu, "exit", ref SBank);
                        PlayMusic(ref startscreenCue, "startscreen");
                        Gstate = GameState.QuitToMain;
                    }


                    break;
                case GameState.GameOffer:
                    PlayMusic(ref startscreenCue, "startscreen");
                    AnormalPRESS = (AnormalPRESS && Areleased);
                    yPRESS = (gamers[veryFirst].controller_state[(int)control.sk] || gamers[veryFirst].controller_state[(int)control.back]);
                    // marketPlaceDone is cleared right after the marketplace opens. Once the Guide
                    // is hidden again, that false value sends play back to the title with trial
                    // set, and it sets marketPlaceDone so the next visit waits for input.
                    if (!marketPlaceDone && !Guide.IsVisible)
                    {
                        trial = true;
                        marketPlaceDone = true;
                        PlayMusic(ref startscreenCue, "startscreen");
                        Gstate = GameState.QuitToMain;

                    }
                    else
                    {
                        // A clears exitTrial before opening the marketplace, so back afterwards
                        // goes to the title rather than quitting. Any exception goes to ErrorPage.
                        if (AnormalPRESS)
                        {

                            try
                            {
                                if (exitTrial)
                                    exitTrial = false;
                                PlaySound(ref menu_Selection, "selected", ref SBank);
                                gamers[veryFirst].Areleased = false;
                                if (!Guide.IsVisible)
                                {
                                    Guide.ShowMarketplace(gamers[0].player_num);
                                    marketPlaceDone = false;
                                }
                            }
                            catch (Exception)
                            {
                                Gstate = GameState.ErrorPage;
                            }
                        }
                        // Back quits the game when the page was reached through trial Quit, and
                        // otherwise returns to the title.
                        if ((yPRESS) && (gamers[veryFirst].Breleased))
                        {
                            PlaySound(ref exitMenu, "exit", ref SBank);
                            PlayMusic(ref startscreenCue, "startscreen");
                            if (exitTrial)
                                Gstate = GameState.Quit;
                            else
                                Gstate = GameState.QuitToMain;
                        }
                    }

                    break;
                // Up and down scroll the text by 4 per frame with no repeat delay. creditPos stays
                // between view.Top and -3.5 back buffer heights, which is -2520 at a height of
                // 720.
                case GameState.HowToPlay:
                    PlayMusic(ref startscreenCue, "startscreen");

                    t1.Update(ref gameTime);

                    leftPRESS = (gamers[veryFirst].controller_state[(int)control.up]) ||
                                                    (gamers[veryFirst].controller_state[(int)control.dup]);

                    rightPRESS = (gamers[veryFirst].controller_state[(int)control.down]) ||
                                      (gamers[veryFirst].controller_state[(int)control.ddown]);
                    yPRESS = (gamers[veryFirst].controller_state[(int)control.sk] || gamers[veryFirst].controller_state[(int)control.back]);

                    if (leftPRESS)
                        creditPos += 4;
                    else if (rightPRESS)
                        creditPos -= 4;

                    if (creditPos < -graphics.PreferredBackBufferHeight * 3.5f)
                        creditPos = -graphics.PreferredBackBufferHeight * 3.5f;
                    else if (creditPos > view.Top)
                        creditPos = view.Top;

                    // Back here needs no release. Clearing BackReleased and Breleased keeps the
                    // same press from also acting on StartMenu.
                    if (yPRESS)
                    {
                        PlaySound(ref exitMenu, "exit", ref SBank);
                        menuPosition = 0;
                        startMenuPosition = 0;
                        CreateMainMenu();
                        if (gmusic != null)
                        {
                            if (gmusic.IsPlaying)
                                gmusic.Stop(AudioStopOptions.Immediate);
                        }
                        PlayMusic(ref startscreenCue, "startscreen");
                        gamers[veryFirst].BackReleased = gamers[veryFirst].Breleased = false;
                        Gstate = GameState.StartMenu;
                        timeOn = false;
                    }
                    break;

                // Builds the options rows once and moves to Options with the BGM cursor at 1. Rows
                // are added in the order difficulty, versus timer, easy moves, BGM, then super
                // mode and artwork when unlocked, and Options indexes them by that order.
                case GameState.LoadOptions:
                    ending = content.Load<Texture2D>(@"Content\backgrounds\options");

                    listMenu optionRow = new listMenu();
                    menu_element header = new menu_element("Game Difficulty:", view.Left,
                                                           view.Top, true);
                    optionRow.Add(header);

                    // inPlayX is the option spacing, width / 3.2 / 8, which is 50 at a width of
                    // 1280. Difficulty option i sits at width / 2 + (i - 5) * inPlayX + inPlayX /
                    // 2, so options 1 to 8 run from 465 to 815 at that width.
                    int inPlayX = (int) (graphics.PreferredBackBufferWidth / (3.2F) / 8);
                    for (int i = 1; i < 9; i++)
                    {
                        menu_element option = new menu_element(i,
                            graphics.PreferredBackBufferWidth / 2 + ((i - 5) * inPlayX) + inPlayX / 2,
                            view.Top, false);
                        optionRow.Add(option);
                    }

                    myOptionsMenu.Add(optionRow);

                    optionRow = new listMenu();
                    // Rows are spaced by gameFontSize * 6 * 30. The versus row holds 60 to 240
                    // seconds at double spacing, from 465 to 765 at a width of 1280.
                    header = new menu_element("Versus Timer:", view.Left,
                                                           (int) (view.Top + gameFontSize * 6 * 30), true);
                    optionRow.Add(header);

                    for (int i = 1; i <= 4; i++)
                    {
                        menu_element option = new menu_element(i * 60,
                            graphics.PreferredBackBufferWidth / 2 + ((i - 3) * inPlayX * 2) + inPlayX / 2,
                            (int)(view.Top + gameFontSize * 6 * 30), false);
                        optionRow.Add(option);
                    }

                    myOptionsMenu.Add(optionRow);

                    optionRow = new listMenu();
                    header = new menu_element("Easy Moves Mode:", view.Left,
                                                           (int)(view.Top + gameFontSize * 6 * 60), true);
                    optionRow.Add(header);

                    // The toggle rows use values 0 and 1 labelled OFF and ON, at 465 and 565 for a
                    // width of 1280.
                    for (int i = 0; i <=1; i++)
                    {
                        menu_element option = new menu_element(i,
                            graphics.PreferredBackBufferWidth / 2 + ((i - 2) * inPlayX * 2) + inPlayX / 2,
                            (int)(view.Top + gameFontSize * 6 * 60), false);
                        string temp = "ON";
                        if(i == 0)
                            temp = "OFF";
                        option.SetText(temp);
                        optionRow.Add(option);
                    }

                    myOptionsMenu.Add(optionRow);

                    optionRow = new listMenu();
                    header = new menu_element("BGM Test:", view.Left,
                                                           (int)(view.Top + gameFontSize * 6 * 90), true);
                    optionRow.Add(header);

                    // Eleven BGM choices, 1 to 11, reach 965 at a width of 1280.
                    for (int i = 1; i <= 11; i++)
                    {
                        menu_element option = new menu_element(i,
                            graphics.PreferredBackBufferWidth / 2 + ((i - 5) * inPlayX) + inPlayX / 2,
                            (int)(view.Top + gameFontSize * 6 * 90), false);
                        optionRow.Add(option);
                    }

                    myOptionsMenu.Add(optionRow);

                    if (sModeUnlocked)
                    {
                        optionRow = new listMenu();
                        header = new menu_element("Super Mode:", view.Left,
                                                               (int)(view.Top + gameFontSize * 6 * 120), true);
                        optionRow.Add(header);

                        for (int i = 0; i <= 1; i++)
                        {
                            menu_element option = new menu_element(i,
                                graphics.PreferredBackBufferWidth / 2 + ((i - 2) * inPlayX * 2) + inPlayX / 2,
                                (int)(view.Top + gameFontSize * 6 * 120), false);
                            string temp = "ON";
                            if (i == 0)
                                temp = "OFF";
                            option.SetText(temp);
                            optionRow.Add(option);
                        }

                        myOptionsMenu.Add(optionRow);
                    }
                    if (ArtworkUnlocked)
                    {

                        // The artwork row sits at gameFontSize * 900 when the super mode row, at
                        // 720, is present. Otherwise it sits at 750, below the BGM row at 540.
                        float artworkRowY = 120;
                        if (sModeUnlocked)
                            artworkRowY = 150*6;
                        else
                            artworkRowY = 125*6;

                        optionRow = new listMenu();
                        header = new menu_element("ArtWork:", view.Left,
                                                               (int)(view.Top + gameFontSize * artworkRowY), true);
                        optionRow.Add(header);

                        menu_element option = new menu_element(0,
                                graphics.PreferredBackBufferWidth / 2 + ((0 - 2) * inPlayX * 2) + inPlayX / 2,
                                (int)(view.Top + gameFontSize * artworkRowY), false);

                        option.SetText("View");
                        optionRow.Add(option);

                        myOptionsMenu.Add(optionRow);
                    }
                    startMenuPosition = 1;
                    Gstate = GameState.Options;

                    break;

                // menuPosition picks the row. Up and down, held in leftPRESS and rightPRESS, move
                // between the rows that were built, and left and right change that row's value.
                // All moves share one t1 delay.
                case GameState.Options:
                    //a
                    AnormalPRESS = (gamers[veryFirst].controller_state[(int)control.k]) && (gamers[veryFirst].Areleased);

                    //b
                    BnormalPRESS = (gamers[veryFirst].currentState.Buttons.B == ButtonState.Pressed) && (gamers[veryFirst].Breleased);
                    t1.Update(ref gameTime);
                    if (t1.TimerDone())
                    {

                        int original = menuPosition;

                        bool leftpress = (gamers[veryFirst].controller_state[(int)control.left]) ||
                                         (gamers[veryFirst].controller_state[(int)control.dleft]);

                        //right
                        bool rightpress = (gamers[veryFirst].controller_state[(int)control.right]) ||
                                          (gamers[veryFirst].controller_state[(int)control.dright]);

                        //down
                        rightPRESS = (gamers[veryFirst].controller_state[(int)control.down]) ||
                                          (gamers[veryFirst].controller_state[(int)control.ddown]);

                        //up
                        leftPRESS = (gamers[veryFirst].controller_state[(int)control.up]) ||
                                         (gamers[veryFirst].controller_state[(int)control.dup]);

                        if (leftPRESS)
                            menuPosition--;
                        else if (rightPRESS)
                            menuPosition++;

                        // menuPosition is clamped to the rows present: 0 to 3 with nothing
                        // unlocked, and 0 to 5 with both unlocks.
                        if (menuPosition < 0)
                            menuPosition = 0;
                        else if (menuPosition > myOptionsMenu.Count -1)
                            menuPosition = myOptionsMenu.Count-1;
                        switch (menuPosition)
                        {
                            // Difficulty stays between 1 and 8, versus time between 60 and 240
                            // seconds in steps of 60, and easy moves at 0 or 1. The BGM row uses
                            // startMenuPosition as its value, 1 to 11.
                            case 0:
                                if (leftpress)
                                {
                                    GameDifficulty--;
                                    PlaySound(ref menu_Selection, "menu", ref SBank);
                                }
                                if (rightpress)
                                {
                                    GameDifficulty++;
                                    PlaySound(ref menu_Selection, "menu", ref SBank);
                                }
                                if (GameDifficulty < 1)
                                    GameDifficulty = 1;
                                else if (GameDifficulty > 8)
                                    GameDifficulty = 8;
                                break;
                            case 1:
                                if (leftpress)
                                {
                                    userMatchTime -= 60;
                                    PlaySound(ref menu_Selection, "menu", ref SBank);
                                }
                                if (rightpress)
                                {
                                    userMatchTime += 60;
                                    PlaySound(ref menu_Selection, "menu", ref SBank);
                                }
                                if (userMatchTime < 60)
                                    userMatchTime = 60;
                                else if (userMatchTime > 240)
                                    userMatchTime = 240;
                                break;
                            case 2:
                                if (rightpress)
                                {
                                    if (EASY_MODE == 0)
                                        EASY_MODE = 1;
                                    PlaySound(ref menu_Selection, "menu", ref SBank);
                                }
                                if (leftpress)
                                {
                                    if (EASY_MODE == 1)
                                        EASY_MODE = 0;
                                    PlaySound(ref menu_Selection, "menu", ref SBank);
                                }
                                if (EASY_MODE < 0)
                                    EASY_MODE = 0;
                                else if (EASY_MODE > 1)
                                    EASY_MODE = 1;
                                break;
                            case 3:
                                if (leftpress)
                                {
                                    startMenuPosition--;
                                    PlaySound(ref menu_Selection, "menu", ref SBank);
                                }
                                if (rightpress)
                                {
                                    startMenuPosition++;
                                    PlaySound(ref menu_Selection, "menu", ref SBank);
                                }
                                if (startMenuPosition < 1)
                                    startMenuPosition = 1;
                                else if (startMenuPosition > 11)
                                    startMenuPosition = 11;
                                break;
                            // Row 4 is super mode only when that is unlocked. With only artwork
                            // unlocked, row 4 is the artwork row, and left or right do nothing
                            // there.
                            case 4:
                                if (sModeUnlocked)
                                {
                                    if (rightpress)
                                    {
                                        if (!superModeON)
                                            superModeON = true;
                                        PlaySound(ref menu_Selection, "menu", ref SBank);
                                    }
                                    if (leftpress)
                                    {
                                        if (superModeON)
                                            superModeON = false;
                                        PlaySound(ref menu_Selection, "menu", ref SBank);
                                    }
                                }
                                break;
                            case 5:

                                break;
                        }


                        // A row change plays the menu sound here, in addition to any value-change
                        // sound above.
                        if (original != menuPosition)
                            PlaySound(ref menu_Selection, "menu", ref SBank);
                        t1.StartTimer();
                    }
                    int superModeValue;
                    if (superModeON)
                        superModeValue = 1;
                    else
                        superModeValue = 0;

                    // Each row is updated with its current value. The index of the artwork row
                    // follows the same rule as in LoadOptions.
                    myOptionsMenu[0].Update(ref gameTime, GameDifficulty);
                    myOptionsMenu[1].Update(ref gameTime, userMatchTime);
                    myOptionsMenu[2].Update(ref gameTime, EASY_MODE);
                    myOptionsMenu[3].Update(ref gameTime, startMenuPosition);
                    if (sModeUnlocked)
                        myOptionsMenu[4].Update(ref gameTime, superModeValue);
                    if (ArtworkUnlocked && sModeUnlocked)
                        myOptionsMenu[5].Update(ref gameTime, 0);
                    else if(ArtworkUnlocked)
                        myOptionsMenu[4].Update(ref gameTime, 0);

                    if (AnormalPRESS)
                    {
                        // On the BGM row, A stops the title music and any gmusic, then plays bg
                        // value startMenuPosition - 1 by its name, so choice 1 plays the first bg
                        // value.
                        if(menuPosition == 3)
                        {
                            if (startscreenCue.IsPlaying)
                                startscreenCue.Stop(AudioStopOptions.Immediate);
                            if (gmusic != null)
                                if (gmusic.IsPlaying)
                                    gmusic.Stop(AudioStopOptions.Immediate);
                            gmusic = m_SoundBank.GetCue(((bg)(startMenuPosition - 1)).ToString());
                            PlayMusic(ref gmusic, ((bg)(startMenuPosition - 1)).ToString());
                        }
                        else if(ArtworkUnlocked && ((sModeUnlocked && menuPosition == 5) ||  (!sModeUnlocked && menuPosition == 4)))
                        {
                            if (startscreenCue.IsPlaying)
                                startscreenCue.Stop(AudioStopOptions.Immediate);
                            PlaySound(ref menu_Selection, "selected", ref SBank);
                            ending = content.Load<Texture2D>("Content" + "\\" + "backgrounds" + "\\" + "collage");
                            if(gmusic != null)
                                if (gmusic.IsPlaying)
                                    gmusic.Stop(AudioStopOptions.Immediate);
                            Gstate = GameState.ArtWork;
                        }
                        gamers[veryFirst].Areleased = false;
                    }
                    else if((BnormalPRESS))
                    {
                        // B deletes the options rows, rebuilds the main menu, restarts the title
                        // music, saves progress when the Guide is hidden, and returns to StartMenu
                        // with both cursors at 0.
                        PlaySound(ref exitMenu, "exit", ref SBank);
                        menuPosition = 0;
                        startMenuPosition = 0;
                        DeleteMenu(ref myOptionsMenu);
                        CreateMainMenu();
                        if (gmusic != null)
                        {
                            if (gmusic.IsPlaying)
                                gmusic.Stop(AudioStopOptions.Immediate);
                        }
                        PlayMusic(ref startscreenCue, "startscreen");
                        gamers[veryFirst].BackReleased = gamers[veryFirst].Breleased = false;
                        if (!Guide.IsVisible)
                            SaveGameProgress();
                        Gstate = GameState.StartMenu;
                        timeOn = false;
                    }

                    break;
                // Left or right bumps startMenuPosition, and its parity picks the picture: even
                // shows collage2, odd shows collage. The texture is loaded through content every
                // frame.
                case GameState.ArtWork:

                    PlayMusic(ref startscreenCue, "ending");
                    t1.Update(ref gameTime);
                    BnormalPRESS = (gamers[veryFirst].currentState.Buttons.B == ButtonState.Pressed) && (gamers[veryFirst].Breleased);
                    if (t1.TimerDone())
                    {
                        bool leftpress = (gamers[veryFirst].controller_state[(int)control.left]) ||
                     (gamers[veryFirst].controller_state[(int)control.dleft]);

                        //right
                        bool rightpress = (gamers[veryFirst].controller_state[(int)control.right]) ||
                                          (gamers[veryFirst].controller_state[(int)control.dright]);

                        if (leftpress || rightpress)
                        {
                            startMenuPosition++;
                        }


                        t1.StartTimer();
                    }

                    if (startMenuPosition % 2 == 0)
                        ending = content.Load<Texture2D>("Content" + "\\" + "backgrounds" + "\\" + "collage2");
                    else
                        ending = content.Load<Texture2D>("Content" + "\\" + "backgrounds" + "\\" + "collage");

                    if (BnormalPRESS)
                    {
                        // B sets the cursor back to 1, the first BGM choice, because Options
                        // reuses startMenuPosition for that row. It also reloads the options
                        // background and restarts the title music.
                        startMenuPosition = 1;
                        PlaySound(ref exitMenu, "exit", ref SBank);
                        ending = content.Load<Texture2D>("Content" + "\\" + "backgrounds" + "\\" + "options");
                        if(startscreenCue.IsPlaying)
                            startscreenCue.Stop(AudioStopOptions.Immediate);
                        PlayMusic(ref startscreenCue, "startscreen");
                        gamers[veryFirst].BackReleased = gamers[veryFirst].Breleased = false;
                        Gstate = GameState.Options;
                    }

                    break;

                // Destroys every active player and reactivates the humans, then clears both player
                // lists, the platforms and the select screen, and reloads the selection screens.
                // Pause, practice A.I. and victory flags are reset before SelectScreen.
                case GameState.QuitToSelect:
                    foreach (var player in gamers)
                    {
                        if (player.active)
                        {
                            player.DestroyPlayer();
                            if (!player.AI) player.active = true;
                            player.StartReleased = false;
                        }
                    }
                    Bots.Clear();
                    Humans.Clear();
                    DeleteMenu(ref myStartMenu);
                    StopMusic(ref gmusic, bg_name);
                    p1.DestroyPlatforms();
                    s_screen.Dispose();
                    LoadSelectionScreens();
                    paused = false;
                    practice_AI_ON = false;
                    match_victory = false;
                    player1.StartReleased = false;
                    myWeather.UnloadWeather();
                    myWeatherLayer2.UnloadWeather();
                    Gstate = GameState.SelectScreen;

                    break;
                // Resets everything for the title. Every player's scores and wins are cleared,
                // active players are destroyed and set non-AI, and only gamers[0] stays active
                // with num_playing at 1. player_selections goes back to 0, 1, 2 and so on, the run
                // counters reset, and StartScreen gets a 20000 ms idle limit with the timer on.
                case GameState.QuitToMain:
                    LoadTitle();
                    foreach (var player in gamers)
                    {
                        player.ResetScores();
                        player.wins = 0;
                        if (player.active)
                        {
                            player.DestroyPlayer();
                            player.AI = false;
                           
                        }
                    }
                    Bots.Clear();
                    Humans.Clear();
                    p1.DestroyPlatforms();
                    gamers[0].active = true;
                    num_playing = 1;
                    s_screen.Dispose();
                    for (int i = 0; i < player_selections.Length; i++)
                        player_selections[i] = i;
                    paused = false;
                    single_player_Defeated = true;
                    roster_Position = 0;
                    startMenuPosition = 0;
                    practice_AI_ON = false;
                    DeleteMenu(ref myStartMenu);
                    viewMatrix = Matrix.CreateLookAt(new Vector3(0, 0, defaultZ), Vector3.Zero, Vector3.Up);
                    titleimage = content.Load<Texture2D>(@"Content\graphics\titlescreen");
                    ending = content.Load<Texture2D>(@"Content\graphics\controller\a_btn");
                    myString = gamerTAG;
                    if (gmusic != null)
                        StopMusic(ref gmusic, bg_name);
                    if (smusic != null)
                        StopMusic(ref smusic, "selmusic");
                    PlaySound(ref startscreenCue, "startscreen");
                    timeOn = true;
                    timeOut = false;
                    TimeOutLimit = 20000;
                    timeoutCount = 0;
                    firstSelected = false;
                    Gstate = GameState.StartScreen;
                    match_victory = false;
                    gamers[veryFirst].StartReleased = false;
                    // The first slot's Areleased is set true, so A on the title needs no release
                    // first.
                    gamers[veryFirst].Areleased = true;

                    if(trial)
                        trial = false;
                    // The video is loaded again into myVideo for the next attract loop, and both
                    // weather layers are unloaded.
                    myVideo = charContent.Load<Video>(@"Content\graphics\video\introFMV");
                    myWeather.UnloadWeather();
                    myWeatherLayer2.UnloadWeather();
                    break;

                // Frees the platforms and audio objects, then asks the game to exit.
                case GameState.Quit:
                    p1.DestroyPlatforms();
                    logoCue.Dispose();
                    startscreenCue.Dispose();
                    m_AudioEngine.Dispose();
                    m_SoundBank.Dispose();
                    m_WaveBank.Dispose();
                    // A loader thread still running is made a background thread, so the process can
                    // exit while a load is still running.
                    if (myThread != null && myThread.IsAlive) myThread.IsBackground = true;
                    if (myThread2 != null && myThread2.IsAlive) myThread2.IsBackground = true;
                    Exit();
                    break;
            }

            #region keyUpdate

            // The pad One state read at the start is kept for the next frame; the early returns
            // above skip this line.
            PrevGamePadState = currGPState;

            #endregion

            #region SUPER stuff
            // This runs in every state. Players update only when stimer is done, when the gamer at
            // playerSUPER_Index is in SUPERMODE, or during a super combo. When a freeze ends
            // without a combo, a camera still fixed on an object is released.
            if (stimer.TimerDone() || gamers[playerSUPER_Index].SUPERMODE || SuperComboON)
            {
                if(!SuperComboON && playCamera.look_at_object && stimer.TimerDone())
                    playCamera.LookAtSet(false);
                foreach (player super in gamers)
                    super.Update(ref Gstate, ref gameTime);
            }
            #endregion

            base.Update(gameTime);

        }
    }
}
