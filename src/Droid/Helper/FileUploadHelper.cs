using System.IO;
using Android.App;

namespace MeltaVo.Droid.Helper
{
    /// <summary>
    /// File path, name and bytes of a picked image.
    /// </summary>
    public static class FileUploadHelper
    {
        public static string GetFilePath(Android.Net.Uri uri, Activity activity)
        {
            return new Utility(activity).GetPathToImage(uri);
        }

        public static string GetFileName(string path)
        {
            return Path.GetFileName(path);
        }

        public static byte[] ConvertFileIntoByte(string path)
        {
            return File.ReadAllBytes(path);
        }
    }
}
