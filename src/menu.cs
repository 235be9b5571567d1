namespace WindowsGame1
{
    /// <summary>
    /// Base class of arcade. The menus in use are listMenu lists.
    /// </summary>
    public class menu
    {
        public menu()
        {
        }
    }
}
