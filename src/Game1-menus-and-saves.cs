using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using System.Xml.Serialization;

namespace WindowsGame1
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// The pause menu items.
        /// </summary>
        private enum pauseMenuItems
        {
            PAUSE_CONTINUE,
            PAUSE_MOVE_LIST,
            PAUSE_CONTROLLER,
            PAUSE_QUIT,
            MAX_PAUSE_ITEMS
        }

        /// <summary>
        /// The main menu items, in the order the StartMenu handler acts on them.
        /// </summary>
        private enum startMenuItems
        {
            START_BATTLE,
            START_VERSUS,
            START_ASSAULT,
            START_PRACTICE,
            START_INSTRUAL,
            START_OPTION,
            START_QUIT,
            MAX_START_ITEMS
        }

        /// <summary>
        /// The game-mode menu items.
        /// </summary>
        private enum menu_mode_items
        {
            MENU_EZ_MODE,
            MENU_STD_MODE,
            MAX_MENU_MODE_ITEMS
        }

        /// <summary>
        /// The continue menu items.
        /// </summary>
        private enum menu_continue_items
        {
            MENU_YES,
            MENU_NO,
            MAX_MENU_CON_ITEMS
        }

        /// <summary>
        /// Controller slots; CON1 is player one's slot in gamers.
        /// </summary>
        private enum controllers
        {
            CON1
        }

        /// <summary>
        /// Creates the Pause menu.
        /// </summary>
        public void CreatePauseMenu()
        {
            // Rebuilding a menu resets the selection to the first item.
            startMenuPosition = 0;
            // Row spacing is one font line, scaled by gameFontSize.
            int difY = (int)(gameFontSize * Game1.gamefont.LineSpacing);

            // Create the start menu
            listMenu myMenu = new listMenu();

            for (int a = 0; a < (int)pauseMenuItems.MAX_PAUSE_ITEMS; a++)
            {
                string tempText;
                switch (a)
                {
                    case (int)pauseMenuItems.PAUSE_CONTINUE:
                        tempText = "Continue";
                        break;
                    case (int)pauseMenuItems.PAUSE_MOVE_LIST:
                        tempText = "Move List";
                        break;
                    case (int)pauseMenuItems.PAUSE_CONTROLLER:
                        tempText = "Controller";
                        break;
                    case (int)pauseMenuItems.PAUSE_QUIT:
                        tempText = "Quit";
                        break;
                    default:
                        tempText = "Error";
                        break;
                }
                // A fixed offset of two scaled line-heights left of centre is used, no matter how
                // long the text is.
                float middle_point = 2;
                menu_element menuItem = new menu_element(a,
                    (int)((Game1.graphics.PreferredBackBufferWidth / 2) - (middle_point * gamefont.LineSpacing * Game1.gameFontSize)),
                    ((view.Height / 2) + (int)(Game1.graphics.PreferredBackBufferHeight * .125)) + (a * difY),
                    false, Color.White, Color.Gold, ref Game1.content, Game1.graphics.GraphicsDevice, true);
                menuItem.SetText(tempText);
                myMenu.Add(menuItem);
            }
            // Each menu is appended to myStartMenu, so this adds one more menu and keeps those
            // already in the list.
            myStartMenu.Add(myMenu);
        }
        public void CreateModeMenu()
        {
            startMenuPosition = 0;
            // Rows here are 1.5 line-heights apart, so they are more widely spaced than the pause
            // menu.
            int difY = (int)(gameFontSize * 1.5f * Game1.gamefont.LineSpacing);

            // Create the start menu
            listMenu myMenu = new listMenu();

            for (int a = 0; a < (int)menu_mode_items.MAX_MENU_MODE_ITEMS; a++)
            {
                string tempText;
                switch (a)
                {
                    case (int)menu_mode_items.MENU_EZ_MODE:
                        tempText = "Beginner - No Stuns";
                        break;
                    case (int)menu_mode_items.MENU_STD_MODE:
                        tempText = "Classic - Stuns";
                        break;
                    default:
                        tempText = "Error";
                        break;
                }

                // Get the string length
                float middle_point = (tempText.Length / 2) - 1;

                menu_element menuItem = new menu_element(a,
                    (int)((Game1.graphics.PreferredBackBufferWidth / 2) - (middle_point * gamefont.LineSpacing * Game1.gameFontSize)),
                    ((view.Height / 2) + (int)(Game1.graphics.PreferredBackBufferHeight * 0.025)) + (a * difY),
                    false, Color.White, Color.Gold, ref Game1.content, Game1.graphics.GraphicsDevice, true, false);
                menuItem.SetText(tempText);
                myMenu.Add(menuItem);
            }
            myStartMenu.Add(myMenu);
        }
        public void CreateContinueMenu()
        {
            startMenuPosition = 0;
            int difY = (int)(gameFontSize * 1.5f * Game1.gamefont.LineSpacing);

            // Create the start menu
            listMenu myMenu = new listMenu();

            for (int a = 0; a < (int)menu_continue_items.MAX_MENU_CON_ITEMS; a++)
            {
                string tempText;
                switch (a)
                {
                    case (int)menu_continue_items.MENU_YES:
                        tempText = "Yes";
                        break;
                    case (int)menu_continue_items.MENU_NO:
                        tempText = "No";
                        break;
                    default:
                        tempText = "Error";
                        break;
                }
                float middle_point = 2;
                menu_element menuItem = new menu_element(a,
                    (int)((Game1.graphics.PreferredBackBufferWidth / 2) - (middle_point * gamefont.LineSpacing * Game1.gameFontSize)),
                    ((view.Height / 2) + (int)(Game1.graphics.PreferredBackBufferHeight * 0.125)) + (a * difY),
                    false, Color.White, Color.Gold, ref Game1.content, Game1.graphics.GraphicsDevice, true);
                menuItem.SetText(tempText);
                myMenu.Add(menuItem);
            }
            myStartMenu.Add(myMenu);
        }
        /// <summary>
        /// Creates the main menu Arcade, Versus, How to Play, Etc
        /// </summary>
        public void CreateMainMenu()
        {
            startMenuPosition = 0;
            int difY = (int)(gameFontSize * 1.2f * Game1.gamefont.LineSpacing);

            // Create the start menu
            listMenu myMenu = new listMenu();

            float middle_point = 2;

            for (int a = 0; a < (int)startMenuItems.MAX_START_ITEMS; a++)
            {
                bool is_enabled = true;
                string tempText;
                switch (a)
                {
                    case (int)startMenuItems.START_BATTLE:
                        tempText = "Arcade";
                        break;
                    case (int)startMenuItems.START_VERSUS:
                        tempText = "Versus";
                        break;
                    case (int)startMenuItems.START_ASSAULT:
                        tempText = "Assault";
                        // In trial mode, Assault, Practice and Options are still shown but
                        // disabled, and their index positions stay the same.
                        if (Guide.IsTrialMode) is_enabled = false;
                        break;
                    case (int)startMenuItems.START_PRACTICE:
                        tempText = "Practice";
                        if (Guide.IsTrialMode) is_enabled = false;
                        break;
                    case (int)startMenuItems.START_INSTRUAL:
                        tempText = "HowToPlay";
                        break;
                    case (int)startMenuItems.START_OPTION:
                        tempText = "Options";
                        if (Guide.IsTrialMode) is_enabled = false;
                        break;
                    case (int)startMenuItems.START_QUIT:
                        tempText = "Quit";
                        break;
                    default:
                        tempText = "Error";
                        break;

                }
                // The main menu starts at the vertical centre of the view and adds no extra
                // screen-height offset.
                menu_element menuItem = new menu_element(a,
                    (int)((Game1.graphics.PreferredBackBufferWidth / 2) - (middle_point * gamefont.LineSpacing * Game1.gameFontSize)),
                    ((view.Height / 2) + (a * difY)),
                    false, Color.White, Color.Gold, ref Game1.content, Game1.graphics.GraphicsDevice, is_enabled);
                menuItem.SetText(tempText);
                myMenu.Add(menuItem);
            }
            myStartMenu.Add(myMenu);
        }

        /// <summary>
        /// Pauses the sounds of all players' projectiles and of the weather.
        /// </summary>
        protected void QuietAllProjectiles()
        {
            // Make sure the sounds quiet down
            foreach (player a in gamers)
            {
                // Every player's sounds and the weather sounds are paused with the same false
                // argument.
                a.PauseSounds(false);
            }
            myWeather.PauseSounds(false);

        }

        /// <summary>
        /// Checks to see is the player is alive or not.
        /// </summary>
        /// <param name="p">The player that is checked.</param>
        /// <returns>True if the player is alive. Otherwise it is false.</returns>
        public bool IsHumanAlive(player p)
        {
            return !p.KO;
        }


        private static void GenerateData()
        {
            List<SaveGameData2> temp = new List<SaveGameData2>();
            // The table always starts with ten entries, which OnShowKeyboardInputSubmit relies on
            // when it removes index 10.
            for (int a = 0; a < 10; a++)
            {
                SaveGameData2 h = new SaveGameData2();
                h.PlayerNames = "Player_" + a;
                // The enum value a is cast to characters, so the characters enum needs at least
                // ten values for each default entry to get a named character.
                h.PlayerCharacterUsed = ((characters)a).ToString();
                h.PlayerScores = a * 100;
                temp.Add(h);
            }
            gameDatum = temp;

            // The defaults score 0, 100 through 900. After sorting and reversing, Player_9 with
            // 900 comes first.
            gameDatum.Sort((SaveGameData2 s1, SaveGameData2 s2) => s1.PlayerScores.CompareTo(s2.PlayerScores));
            gameDatum.Reverse();

            BeatGameList temp2 = new BeatGameList();
            // The cleared array is sized by the value of characters.ABX, while the loop below runs
            // only through characters.RUBIN.
            temp2.cleared = new bool[(int)characters.ABX + 1];
            for (int a = 0; a <= (int)characters.RUBIN; a++)
                temp2.cleared[a] = false;

            temp2.difficulty = GameDifficulty;
            temp2.easyMode = EASY_MODE;
            temp2.versusTime = userMatchTime;
            temp2.artUnlocked = ArtworkUnlocked;
            temp2.superMode = sModeUnlocked;
            temp2.sModeON = superModeON;

            gameBeatList = temp2;
        }

        /// <summary>
        /// Creates the highscore data file.
        /// </summary>
        /// <param name="device">The storage device that the read will be done from.</param>
        private static void DoCreate(StorageDevice device)
        {
            // Access the device to create the game save directory.
            using StorageContainer container = device.OpenContainer("Battle-SX");

            // Set the file name
            string filename = Path.Combine(container.Path, "highscores.sav");

            // If file not exits then create and save to it
            if (!File.Exists(filename))
            {
                // Only a missing file is filled with ten defaults. An existing save is never
                // overwritten here.
                List<SaveGameData2> temp = new List<SaveGameData2>();
                for (int a = 0; a < 10; a++)
                {
                    SaveGameData2 h = new SaveGameData2();
                    h.PlayerNames = "Bob_" + a;
                    h.PlayerCharacterUsed = ((characters)a).ToString();
                    h.PlayerScores = a * 100;
                    temp.Add(h);
                }

                // Open a file in the game directory
                using FileStream stream = File.Open(filename, FileMode.OpenOrCreate);

                // Convert the object to XML data and put it in the stream
                XmlSerializer serializer = new XmlSerializer(typeof(List<SaveGameData2>));
                serializer.Serialize(stream, temp);

                // Close the file
                stream.Close();
            }// if

            // Dispose the container
            container.Dispose();
        }// void DoCreate

        private static void DoCreate(StorageDevice device, string FileName)
        {
            // Access the device to create the game save directory.
            using StorageContainer container = device.OpenContainer("Battle-SX");

            // Set the file name
            string filename = Path.Combine(container.Path, FileName);

            // If file not exits then create and save to it
            if (!File.Exists(filename))
            {
                // A new progress file starts with no characters cleared and holds the current
                // static settings.
                BeatGameList temp = new BeatGameList();
                temp.cleared = new bool[(int)characters.ABX + 1];
                for (int a = 0; a <= (int)characters.RUBIN; a++)
                    temp.cleared[a] = false;

                temp.difficulty = GameDifficulty;
                temp.easyMode = EASY_MODE;
                temp.versusTime = userMatchTime;
                temp.artUnlocked = ArtworkUnlocked;
                temp.superMode = sModeUnlocked;
                temp.sModeON = superModeON;
                // Open a file in the game directory
                using FileStream stream = File.Open(filename, FileMode.OpenOrCreate);

                // Convert the object to XML data and put it in the stream
                XmlSerializer serializer = new XmlSerializer(typeof(BeatGameList));
                serializer.Serialize(stream, temp);

                // Close the file
                stream.Close();
            }// if

            // Dispose the container
            container.Dispose();
        }// void DoCreate


        #region Saving Method
        /// <summary>
        /// This method opens a high score save file on the storage device and returns the top 10 scores.
        /// </summary>
        /// <param name="device"></param>
        private static void DoLoadGame(StorageDevice device)
        {
            try
            {
                // Access the device to create the game save directory.
                using StorageContainer container = device.OpenContainer("Battle-SX");

                // Set the file name
                string filename = Path.Combine(container.Path, "highscores.sav");

                // A missing file leaves gameDatum unchanged.
                if (!File.Exists(filename))
                {
                    return;
                }// if

                // Open the file
                using FileStream stream = File.Open(filename, FileMode.OpenOrCreate, FileAccess.Read);

                // Read the dat
                XmlSerializer serializer = new XmlSerializer(typeof(List<SaveGameData2>));
                gameDatum = (List<SaveGameData2>)serializer.Deserialize(stream);

                // The table is sorted highest first after loading, whatever order the file stored.
                gameDatum.Sort((SaveGameData2 s1, SaveGameData2 s2) => s1.PlayerScores.CompareTo(s2.PlayerScores));
                gameDatum.Reverse();

                // Close the file
                stream.Close();

                // Dispose the container
                container.Dispose();
            }
            catch (Exception)
            {
                // Any load error replaces the table with ten defaults scoring 0 to 900, so later
                // code can rely on exactly ten entries.
                List<SaveGameData2> temp = new List<SaveGameData2>();
                for (int a = 0; a < 10; a++)
                {
                    SaveGameData2 h = new SaveGameData2();
                    h.PlayerNames = "Player_" + a;
                    h.PlayerCharacterUsed = ((characters)a).ToString();
                    h.PlayerScores = a * 100;
                    temp.Add(h);
                }
                gameDatum = temp;

                gameDatum.Sort((SaveGameData2 s1, SaveGameData2 s2) => s1.PlayerScores.CompareTo(s2.PlayerScores));
                gameDatum.Reverse();
                return;
            }
        }// void DoLoadGame

        private static void DoLoadGame(StorageDevice device, string FileName)
        {
            try
            {
                // Access the device to create the game save directory.
                using StorageContainer container = device.OpenContainer("Battle-SX");

                // Set the file name
                string filename = Path.Combine(container.Path, FileName);

                // A missing file leaves gameBeatList as it was. DoCreate(device, FileName) is what
                // writes a default file.
                if (!File.Exists(filename))
                {
                    return;
                }// if

                // Open the file
                using FileStream stream = File.Open(filename, FileMode.OpenOrCreate, FileAccess.Read);

                // Read the dat
                XmlSerializer serializer = new XmlSerializer(typeof(BeatGameList));
                gameBeatList = (BeatGameList)serializer.Deserialize(stream);

                // Close the file
                stream.Close();

                // Dispose the container
                container.Dispose();

                // The loaded progress is applied back to the static settings only after
                // deserializing succeeds. If it fails, the catch keeps the current settings.
                Game1.GameDifficulty = gameBeatList.difficulty;
                Game1.userMatchTime = gameBeatList.versusTime;
                Game1.EASY_MODE = gameBeatList.easyMode;
                Game1.ArtworkUnlocked = gameBeatList.artUnlocked;
                Game1.sModeUnlocked = gameBeatList.superMode;
                Game1.superModeON = gameBeatList.sModeON;
            }
            catch (Exception)
            {
                // On any failure the current settings are kept and every cleared flag from index 0
                // through RUBIN is reset.
                BeatGameList temp = new BeatGameList();
                temp.cleared = new bool[(int)characters.ABX + 1];
                for (int a = 0; a <= (int)characters.RUBIN; a++)
                    temp.cleared[a] = false;

                temp.difficulty = GameDifficulty;
                temp.easyMode = EASY_MODE;
                temp.versusTime = userMatchTime;
                temp.artUnlocked = ArtworkUnlocked;
                temp.superMode = sModeUnlocked;
                temp.sModeON = superModeON;
                gameBeatList = temp;
                return;
            }// try - catch
        }// void DoLoadGame


        /// <summary>
        /// Opens a storage container, saves the game data to a file, and disposes of the container to flush the cache.
        /// </summary>
        /// <param name="device"></param>
        private static void DoSaveGame(StorageDevice device)
        {
            // Access the device to create the game save directory.
            using StorageContainer container = device.OpenContainer("Battle-SX");

            // Set the file name
            string filename = Path.Combine(container.Path, "highscores.sav");
            string tempfilename = Path.Combine(container.Path, "temp");

            // Open a file in the game directory
            using FileStream stream = File.Open(tempfilename, FileMode.OpenOrCreate);

            // Convert the objext to XML data and put it in the file
            XmlSerializer serializer = new XmlSerializer(typeof(List<SaveGameData2>));
            serializer.Serialize(stream, Game1.gameDatum);

            // Close the file
            stream.Close();
            // File.Move fails if the target exists, so the old file must be deleted first. The
            // save is missing for the short time between the delete and the move.
            File.Delete(filename);
            File.Move(tempfilename, filename);

            // Dispose the container
            container.Dispose();
        }// void DoSaveGame

        private static void DoSaveGame(StorageDevice device, string FileName)
        {
            // Access the device to create the game save directory.
            using StorageContainer container = device.OpenContainer("Battle-SX");

            // Set the file name
            string filename = Path.Combine(container.Path, FileName);
            // This uses the same "temp" name as the high-score save, so the two saves must not run
            // at the same time.
            string tempfilename = Path.Combine(container.Path, "temp");

            // The current settings and unlocks are copied into gameBeatList before writing, so the
            // file records their values at save time.
            gameBeatList.difficulty = GameDifficulty;
            gameBeatList.easyMode = EASY_MODE;
            gameBeatList.versusTime = userMatchTime;
            gameBeatList.artUnlocked = ArtworkUnlocked;
            gameBeatList.superMode = sModeUnlocked;
            gameBeatList.sModeON = superModeON;
            // Open a file in the game directory
            using FileStream stream = File.Open(tempfilename, FileMode.OpenOrCreate);

            // Convert the objext to XML data and put it in the file
            XmlSerializer serializer = new XmlSerializer(typeof(BeatGameList));
            serializer.Serialize(stream, Game1.gameBeatList);

            // Close the file
            stream.Close();
            File.Delete(filename);
            File.Move(tempfilename, filename);

            // Dispose the container
            container.Dispose();
        }//  void DoSaveGame
        #endregion

        private void OnShowKeyboardInputSubmit(IAsyncResult result)
        {
            // This runs as the async callback of the keyboard guide that SaveHighScore opens.
            // myString is overwritten with the entered text.
            myString = Guide.EndShowKeyboardInput(result);
            try
            {
                // EndShowKeyboardInput can return null, for example when the keyboard is
                // cancelled, so null is treated as an empty name before Length is read.
                if (myString == null)
                    myString = "";

                // Names are cut to 10 characters here, even though the keyboard prompt mentions 8.
                if (myString.Length > 10)
                    myString = myString.Substring(0, 10);
                char[] chars = myString.ToCharArray();
                // Any character outside printable ASCII (32 to 126) becomes '?', so the saved XML
                // name holds only printable ASCII.
                for (int a = 0; a < chars.Length; a++)
                {
                    if ((chars[a] < 32) || (chars[a] > 126))
                        chars[a] = '?';

                }
                myString = "";
                foreach (char c in chars)
                {
                    myString += c;
                }
                SaveGameData2 a1 = new SaveGameData2();
                a1.PlayerNames = myString;
                // The score is always credited to the controller-one player, the same player
                // SaveHighScore tested against the table.
                a1.PlayerCharacterUsed = gamers[(int)controllers.CON1].character;
                a1.PlayerScores = gamers[(int)controllers.CON1].score_total;

                Game1.gameDatum.Add(a1);


                // Sorting ascending and then reversing leaves the table highest first, which the
                // top-ten check in SaveHighScore depends on because it reads the last element as
                // the lowest score.
                Game1.gameDatum.Sort((SaveGameData2 s1, SaveGameData2 s2) => s1.PlayerScores.CompareTo(s2.PlayerScores));
                Game1.gameDatum.Reverse();


                // After adding one entry to a ten-entry table sorted highest first, index 10 is
                // the lowest score, so removing it keeps exactly ten entries. If the table held
                // fewer than ten entries, this would throw.
                Game1.gameDatum.RemoveAt(10);
                // GuideTaskDone is set only after the table has been updated, so it marks the end of
                // the name-entry step.
                GuideTaskDone = true;
            }
            catch (Exception e)
            {
                throw e;
            }

        }// void OnShowKeyboardInputSubmit

        public void SaveHighScore()
        {
            try
            {
                Boolean doSave = false;
                // The table is kept highest first, so the last entry is the lowest score to beat.
                // An empty table would throw here and be swallowed by the catch below.
                int lowest = Game1.gameDatum[Game1.gameDatum.Count - 1].PlayerScores;
                // The check is strictly greater, so a score equal to the lowest entry does not
                // enter the table and the name prompt is skipped.
                if (Game1.gamers[(int)controllers.CON1].score_total > lowest)
                {
                    doSave = true;
                }
                if (doSave)
                {
                    // Name entry is asynchronous. The new entry is added later in
                    // OnShowKeyboardInputSubmit, not here.
                    keyboardResult = Guide.BeginShowKeyboardInput(Game1.gamers[(int)controllers.CON1].player_num, "Top Ten Entry", "Please enter your name (only first 8 characters will be accepted)", myString, new AsyncCallback(OnShowKeyboardInputSubmit), null);
                }
                else
                    GuideTaskDone = true;
            }
            catch (Exception)
            {
            }
        }

        public void SaveHighScoreData()
        {
            try
            {
                // check to see if the auto saved device/profile still exists
                if (device != null)
                    if (device.IsConnected)
                    {
                        // save the game
                        DoSaveGame(device);
                    }
                // The request flag is cleared even when no device is connected, so a save without
                // a device is dropped rather than retried.
                GameSaveRequested = false;
            }
            catch (Exception)
            {
            }
        }
        public void SaveGameProgress()
        {
            try
            {
                // check to see if the auto saved device/profile still exists
                if (device != null)
                    if (device.IsConnected)
                    {


                        // save the game
                        DoSaveGame(device, "gamesave.sav");
                    }
                // Save errors are swallowed, and in that case GameSaveRequested stays set.
                GameSaveRequested = false;
            }
            catch (Exception)
            {
            }
        }
    }


}
