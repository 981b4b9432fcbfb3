// Stand-in for the Android host (Google.Places): only the members the app calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;

namespace Google.Places
{
    public partial class PlacesApi : Java.Lang.Object
    {
        /// <summary>The API key given to Initialize (null before).</summary>
        internal static string ApiKey { get; private set; }
        public static bool IsInitialized => ApiKey != null;
        public static void Initialize(Context context, string apiKey)
        {
            if (string.IsNullOrEmpty(apiKey)) throw new Java.Lang.Exception("API Key must not be null or empty.");
            ApiKey = apiKey;
        }
    }

    public abstract partial class Place : Java.Lang.Object
    {
        public sealed partial class Field : Java.Lang.Object
        {
            readonly string name;
            Field(string name) { this.name = name; }
            public static Field Address { get; } = new Field("ADDRESS");
            public static Field Id { get; } = new Field("ID");
            public static Field LatLng { get; } = new Field("LAT_LNG");
            public static Field Name { get; } = new Field("NAME");
            public override string ToString() => name;
        }
    }

    public sealed partial class AutocompleteActivityMode : Java.Lang.Object
    {
        readonly string name;
        AutocompleteActivityMode(string name) { this.name = name; }
        public static AutocompleteActivityMode Overlay { get; } = new AutocompleteActivityMode("OVERLAY");
        public override string ToString() => name;
    }

    public sealed partial class Autocomplete : Java.Lang.Object
    {
        // The activity the autocomplete intent starts (the device shows it as the place search screen).
        internal const string ActivityClassName = "com.google.android.libraries.places.widget.AutocompleteActivity";

        public sealed partial class IntentBuilder : Java.Lang.Object
        {
            readonly AutocompleteActivityMode mode;
            readonly IList<Place.Field> fields;

            public IntentBuilder(AutocompleteActivityMode mode, IList<Place.Field> fields) { this.mode = mode; this.fields = fields; }

            public Intent Build(Context context)
            {
                if (!PlacesApi.IsInitialized) throw new Java.Lang.Exception("Places must be initialized.");
                var intent = new Intent { Component = new ComponentName(context.PackageName, ActivityClassName) };
                intent.PutExtra("mode", mode.ToString());
                intent.PutExtra("place_fields", string.Join(",", fields.Select(f => f.ToString())));
                return intent;
            }
        }
    }
}
