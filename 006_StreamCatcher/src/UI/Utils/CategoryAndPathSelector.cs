using StreamCatcher.Services;

namespace StreamCatcher.UI.Utils
{
    /// <summary>The output folder of a media type, chosen with the folder dialog of the path selector.</summary>
    public class CategoryAndPathSelector : PathSelectorControlWithStyle
    {
        /// <summary>Whether the folder may be changed.</summary>
        public bool PathEditEnabled
        {
            get { return Enabled; }
            set { Enabled = value; }
        }

        public void InitControl(MediaTypeConst mediaType, string path)
        {
            MediaType = mediaType;
            Path = path;
        }
    }
}
