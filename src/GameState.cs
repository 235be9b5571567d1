/*
 * Lists the screens and phases the game moves through, from texture loading and booting through
 * menus, play, victory and endings to quitting, numbered from None at zero.
 */
namespace WindowsGame1
{
    public enum GameState
    {
        None,
        LoadTextures,
        ErrorPage,
        GameOffer,
        Booting,
        Started,
        Intro,
        FMV,
        LoadPrelude,
        Prelude,
        PreGame,
        StartScreen,
        StartMenu,
        Bios,
        TopScores,
        PlayGame,
        SelectScreen,
        PowerUps,
        PauseMenu,
        ModeMenu,
        Victory,
        Credits,
        LoadEnding,
        Ending,
        Continue,
        Quit,
        QuitToMain,
        QuitToSelect,
        Loading,
        Options,
        ArtWork,
        HowToPlay,
        LoadOptions,
        Unlocked,
        Master
    }
}
