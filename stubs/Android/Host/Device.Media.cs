// Stand-in for the Android host: the device's media store (the pictures a gallery pick hands to the app).
using System;
using System.Collections.Generic;
using Android.Database;

namespace AndroidHost
{
    public sealed partial class AndroidDevice
    {
        /// <summary>The document URI prefix of the media documents provider that a gallery pick answers with.</summary>
        const string MediaDocuments = "content://com.android.providers.media.documents/document/image%3A";

        readonly List<string> mediaFiles = new List<string>();

        /// <summary>Puts a file into the media store; returns its document URI (as the picker gives it).</summary>
        Android.Net.Uri AddMedia(string path)
        {
            mediaFiles.Add(path);
            return Android.Net.Uri.Parse(MediaDocuments + mediaFiles.Count);
        }

        /// <summary>
        /// The providers' answers: the document URI gives its document_id ("image:&lt;id&gt;"); the media store's
        /// images table, asked for one _id, gives the file path in _data. Anything else has no provider (null).
        /// </summary>
        ICursor QueryMedia(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            var text = uri?.ToString() ?? "";
            if (text.StartsWith(MediaDocuments) && int.TryParse(text.Substring(MediaDocuments.Length), out var document) && document >= 1 && document <= mediaFiles.Count)
            {
                var cursor = new MatrixCursor(new[] { "document_id", "_display_name" });
                cursor.AddRow(new Java.Lang.Object[] { new Java.Lang.String("image:" + document), new Java.Lang.String(System.IO.Path.GetFileName(mediaFiles[document - 1])) });
                return cursor;
            }
            if (text == Android.Provider.MediaStore.Images.Media.ExternalContentUri.ToString())
            {
                var cursor = new MatrixCursor(new[] { "_id", "_data" });
                if (selectionArgs?.Length == 1 && int.TryParse(selectionArgs[0], out var id) && id >= 1 && id <= mediaFiles.Count)
                    cursor.AddRow(new Java.Lang.Object[] { new Java.Lang.String(selectionArgs[0]), new Java.Lang.String(mediaFiles[id - 1]) });
                return cursor;
            }
            return null;
        }
    }
}
