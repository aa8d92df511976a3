using Microsoft.Xna.Framework.Content;

namespace JalvoLor.Utils
{
    /// <summary>
    /// For extracting non xnb files.
    /// </summary>
    public static class GlobalContent
    {
        /// <summary>
        /// ContentManager to be used by other classes.
        /// </summary>
        public static ContentManager Content { get; set; }
    }
}
