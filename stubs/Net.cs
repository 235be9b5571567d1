// Microsoft.Xna.Framework.Net (XNA 3.1 networking) is named by using lines only; nothing of it is used.
namespace Microsoft.Xna.Framework.Net { }
