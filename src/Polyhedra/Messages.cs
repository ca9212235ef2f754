namespace Polyhedra
{
    /// <summary>
    /// The plug-in's texts, looked up by number. The texts themselves are not part of this
    /// build, so each number stands for itself: "Messages 1713" and the like.
    /// </summary>
    internal static class Messages
    {
        public static string GetString(int id)
        {
            return "Messages " + id;
        }
    }
}
