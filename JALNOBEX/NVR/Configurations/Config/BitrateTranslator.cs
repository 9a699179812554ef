/*
 * Maps a video resolution, frame rate and encoding to a bitrate limit rounded to a multiple of
 * 100. The static constructor builds a fixed table once, and nothing changes it afterwards. Each
 * row is a TranslatorObject holding one width and height and a frame-rate-to-bitrate dictionary,
 * stored under a "W*H" string key. GetBitrateLimit picks the row whose pixel area is nearest the
 * request, then the nearest frame rate within that row. It scales that bitrate by 0.6 for H265 and
 * rounds it with Round100, so no exact match is ever needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Configurations.Config
{
    public static class BitrateTranslator
    {
        /// <summary>
        /// Keyed by GetResolutionString of each row, so adding the same width and height twice
        /// makes Dictionary.Add throw, which would fail the type initializer.
        /// </summary>
        private static readonly Dictionary<string, TranslatorObject> resolutionBitrateTranslator;

        static BitrateTranslator()
        {
            resolutionBitrateTranslator = new Dictionary<string, TranslatorObject>();

            // Every row lists frame rates 5, 10, 15 and 30; a request for any other rate takes the
            // nearest of these.
            AddTranslationDictionary(
                352, 240,
                new KeyValuePair<int, int>(5, 128),
                new KeyValuePair<int, int>(10, 256),
                new KeyValuePair<int, int>(15, 384),
                new KeyValuePair<int, int>(30, 750)
                );

            AddTranslationDictionary(
                704, 480,
                new KeyValuePair<int, int>(5, 384),
                new KeyValuePair<int, int>(10, 500),
                new KeyValuePair<int, int>(15, 750),
                new KeyValuePair<int, int>(30, 1500)
                );

            AddTranslationDictionary(
                720, 480,
                new KeyValuePair<int, int>(5, 384),
                new KeyValuePair<int, int>(10, 500),
                new KeyValuePair<int, int>(15, 750),
                new KeyValuePair<int, int>(30, 1500)
                );

            AddTranslationDictionary(
                800, 600,
                new KeyValuePair<int, int>(5, 750),
                new KeyValuePair<int, int>(10, 1250),
                new KeyValuePair<int, int>(15, 1750),
                new KeyValuePair<int, int>(30, 3000)
                );

            AddTranslationDictionary(
                1280, 720,
                new KeyValuePair<int, int>(5, 1000),
                new KeyValuePair<int, int>(10, 1500),
                new KeyValuePair<int, int>(15, 2000),
                new KeyValuePair<int, int>(30, 3500)
                );

            AddTranslationDictionary(
                1280, 1024,
                new KeyValuePair<int, int>(5, 1000),
                new KeyValuePair<int, int>(10, 1500),
                new KeyValuePair<int, int>(15, 2000),
                new KeyValuePair<int, int>(30, 3500)
                );

            AddTranslationDictionary(
                1920, 1080,
                new KeyValuePair<int, int>(5, 1250),
                new KeyValuePair<int, int>(10, 1500),
                new KeyValuePair<int, int>(15, 2500),
                new KeyValuePair<int, int>(30, 4000)
                );

            AddTranslationDictionary(
                1600, 1200,
                new KeyValuePair<int, int>(5, 1250),
                new KeyValuePair<int, int>(10, 1600),
                new KeyValuePair<int, int>(15, 2500),
                new KeyValuePair<int, int>(30, 4000)
                );

            AddTranslationDictionary(
                2048, 1536,
                new KeyValuePair<int, int>(5, 1500),
                new KeyValuePair<int, int>(10, 1750),
                new KeyValuePair<int, int>(15, 2750),
                new KeyValuePair<int, int>(30, 4500)
                );

            AddTranslationDictionary(
                2288, 1712,
                new KeyValuePair<int, int>(5, 1750),
                new KeyValuePair<int, int>(10, 2000),
                new KeyValuePair<int, int>(15, 3000),
                new KeyValuePair<int, int>(30, 5000)
                );

            AddTranslationDictionary(
                2600, 1950,
                new KeyValuePair<int, int>(5, 2000),
                new KeyValuePair<int, int>(10, 2250),
                new KeyValuePair<int, int>(15, 3500),
                new KeyValuePair<int, int>(30, 6000)
                );

            AddTranslationDictionary(
                3820, 2160,
                new KeyValuePair<int, int>(5, 2500),
                new KeyValuePair<int, int>(10, 2750),
                new KeyValuePair<int, int>(15, 4500),
                new KeyValuePair<int, int>(30, 8000)
                );

            AddTranslationDictionary(
                4000, 3000,
                new KeyValuePair<int, int>(5, 2750),
                new KeyValuePair<int, int>(10, 3250),
                new KeyValuePair<int, int>(15, 6000),
                new KeyValuePair<int, int>(30, 12000)
                );
        }

        private static void AddTranslationDictionary(int width, int height, params KeyValuePair<int, int>[] fpsBitrateTranslation)
        {
            // A params array is null only when a caller passes null explicitly; a call with no
            // pairs gives an empty array, and the indexer's Aggregate would throw on the resulting
            // empty row.
            if (fpsBitrateTranslation == null)
            {
                throw new ArgumentNullException(nameof(fpsBitrateTranslation));
            }

            TranslatorObject translatorObject = new TranslatorObject(width, height, fpsBitrateTranslation);
            resolutionBitrateTranslator.Add(translatorObject.ToString(), translatorObject);
        }

        /// <summary>
        /// Round the value to x00 (e.g. 150->200 , 120->100)
        /// </summary>
        /// <param name="value">number to round</param>
        static int Round100(int value)
        {
            // Works for non-negative values: 750 leaves a remainder of 50, drops to 700 and rounds
            // up to 800, while 128 leaves 28 and becomes 100; a negative value gives a negative
            // remainder and is returned unchanged.
            int reminder = value % 100;
            if (reminder > 0)
            {
                value -= reminder;
                if (reminder >= 50)
                {
                    value += 100;
                }
            }
            return value;
        }

        /// <summary>
        /// Example: 1024x768 has area 786432, and 1280x720 is 135168 away, nearer than 800x600
        /// (306432) or 1280x1024 (524288), so it is chosen; at 15 fps any encoding other than H265
        /// gives 2000, while H265 gives 2000*0.6 = 1200.
        /// </summary>
        public static int GetBitrateLimit(VideoEncodingType enc, VideoResolution resolution, int fps)
        {
            // Aggregate keeps the current element only when it is strictly nearer, so among rows
            // at equal distance the one met later in enumeration wins.
            var res = resolutionBitrateTranslator.Aggregate((a, b) => Math.Abs(a.Value.Width * a.Value.Height - resolution.Width * resolution.Height) < Math.Abs(b.Value.Width * b.Value.Height - resolution.Width * resolution.Height) ? a : b).Value;

            // Rebuilds the key in the same format ToString uses, so the indexed lookup returns the
            // row just found.
            var resKey = TranslatorObject.GetResolutionString(res.Width, res.Height);

            int bitrateLimit;
            if (enc == VideoEncodingType.H265)
            {
                // The cast truncates before rounding: 352x240 at 5 fps gives 128*0.6 = 76.8, cast
                // to 76, which Round100 turns into 100.
                bitrateLimit = (int)(resolutionBitrateTranslator[resKey][fps] * 0.6);
            }
            else
            {
                bitrateLimit = resolutionBitrateTranslator[resKey][fps];
            }

            return Round100(bitrateLimit);
        }

        private class TranslatorObject
        {
            public int Width { get; private set; }
            public int Height { get; private set; }

            private readonly Dictionary<int, int> fpsBitrateTranslatorDic = new Dictionary<int, int>();

            /// <summary>
            /// Linear scan for the nearest frame rate: for 20 the distances to 15 and 30 are 5 and
            /// 10, so 15's bitrate is used; 0 or less picks 5, anything above 30 picks 30, and with
            /// these rates no integer key is equally near two of them.
            /// </summary>
            public int this[int key]
            {
                get
                {
                    return fpsBitrateTranslatorDic.Aggregate((a, b) => Math.Abs(a.Key - key) < Math.Abs(b.Key - key) ? a : b).Value;
                }
            }

            /// <summary>
            /// Copies the pairs in order; a repeated frame rate makes Add throw.
            /// </summary>
            public TranslatorObject(int width, int height, params KeyValuePair<int, int>[] fpsBitrateTranslation)
            {
                this.Width = width;
                this.Height = height;

                foreach (var kv in fpsBitrateTranslation)
                {
                    fpsBitrateTranslatorDic.Add(kv.Key, kv.Value);
                }
            }

            public override string ToString()
            {
                return GetResolutionString(Width, Height);
            }

            public static string GetResolutionString(int width, int height)
            {
                return string.Format("{0}*{1}", width, height);
            }
        }
    }
}
