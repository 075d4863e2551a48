using CynoTia.LyricsService;
namespace CynoTia
{
    /// <summary>
    /// Constants
    /// </summary>
    static class LyricsXpertConstants
    {
        /// <summary>
        /// Must be assigned before any upload. If it is null, the upload throws inside the try and
        /// is silently skipped.
        /// </summary>
        public static Service1 lyricsService;
        
        // Put in here the software version
        public static string softwareVersion = "3.0";
    }
}
