// Stand-in for XNA's video playback (Microsoft.Xna.Framework.Media.Video and VideoPlayer), which
// MonoGame DesktopGL cannot play. It plays no picture: GetTexture gives null, so the splash shows
// black. These types take the place of MonoGame's own of the same name (warning CS0436).
namespace Microsoft.Xna.Framework.Media
{
    public class Video
    {
    }

    public class VideoPlayer
    {
        public MediaState State { get; private set; } = MediaState.Stopped;

        public bool IsLooped { get; set; }

        public void Play(Video video)
        {
            State = MediaState.Playing;
        }

        public void Stop()
        {
            State = MediaState.Stopped;
        }

        public Graphics.Texture2D GetTexture()
        {
            return null;
        }
    }
}
