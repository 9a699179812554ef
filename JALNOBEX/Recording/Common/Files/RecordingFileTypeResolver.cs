/*
 * Maps recording file names and extensions between the three kinds a recording uses: descriptor,
 * media and time segment, for both video and audio. The private Resolve methods match an extension
 * without its dot exactly and case-sensitively, and throw ArgumentException when nothing fits. The
 * public ByFileName wrappers strip the dot and any tilde from the file name first. The Is checks
 * and ResolveMediaTypeOfFile instead test whether the dotted extension ends with a known one.
 */
using System;
using System.IO;
using JALNOBEX.Common.Types;

namespace JALNOBEX.Recording.Common.Files
{
    public static class RecordingFileTypeResolver
    {
        /// <summary>
        /// Accepts only descriptor or time-segment extensions; a media extension, like any other,
        /// throws.
        /// </summary>
        private static string ResolveMediaTypeExtension(string extension)
        {
            if (extension.Equals(VideoRecordingFile.DescriptorExtension))
            {
                return VideoRecordingFile.MediaExtension;
            }

            if (extension.Equals(AudioRecordingFile.DescriptorExtension))
            {
                return AudioRecordingFile.MediaExtension;
            }

            if (extension.Equals(VideoRecordingFile.TimeSegmentExtension))
            {
                return VideoRecordingFile.MediaExtension;
            }

            if (extension.Equals(AudioRecordingFile.TimeSegmentExtension))
            {
                return AudioRecordingFile.MediaExtension;
            }

            throw new ArgumentException($"Error {nameof(ResolveMediaTypeExtension)}, unknown extension type: {extension}");
        }


        /// <summary>
        /// Accepts all six extensions and returns the descriptor extension of the same media kind,
        /// so "vid" and "tsv" both give "dsv".
        /// </summary>
        private static string ResolveDescriptionTypeExtension(string extension)
        {
            if (extension.Equals(VideoRecordingFile.DescriptorExtension))
            {
                return VideoRecordingFile.DescriptorExtension;
            }

            if (extension.Equals(AudioRecordingFile.DescriptorExtension))
            {
                return AudioRecordingFile.DescriptorExtension;
            }

            if (extension.Equals(VideoRecordingFile.MediaExtension))
            {
                return VideoRecordingFile.DescriptorExtension;
            }

            if (extension.Equals(AudioRecordingFile.MediaExtension))
            {
                return AudioRecordingFile.DescriptorExtension;
            }

            if (extension.Equals(VideoRecordingFile.TimeSegmentExtension))
            {
                return VideoRecordingFile.DescriptorExtension;
            }

            if (extension.Equals(AudioRecordingFile.TimeSegmentExtension))
            {
                return AudioRecordingFile.DescriptorExtension;
            }

            throw new ArgumentException(
                $"Error {nameof(ResolveDescriptionTypeExtension)}, unknown extension type: {extension}");
        }


        /// <summary>
        /// Accepts only descriptor or media extensions; a time-segment extension throws.
        /// </summary>
        private static string ResolveTimeSegmentExtension(string extension)
        {
            if (extension.Equals(VideoRecordingFile.DescriptorExtension))
            {
                return VideoRecordingFile.TimeSegmentExtension;
            }

            if (extension.Equals(AudioRecordingFile.DescriptorExtension))
            {
                return AudioRecordingFile.TimeSegmentExtension;
            }

            if (extension.Equals(VideoRecordingFile.MediaExtension))
            {
                return VideoRecordingFile.TimeSegmentExtension;
            }

            if (extension.Equals(AudioRecordingFile.MediaExtension))
            {
                return AudioRecordingFile.TimeSegmentExtension;
            }

            throw new ArgumentException($"{nameof(ResolveTimeSegmentExtension)}: Unknown extension type: {extension}");
        }


        /// <summary>
        /// Path.GetExtension keeps the dot, so "cam.dsv" gives ".dsv", which ends with "dsv";
        /// "cam.dsv~" does not match because the tilde is kept.
        /// </summary>
        public static bool IsDescriptionFile(string fileName)
        {
            var extension = Path.GetExtension(fileName);
            return extension != null && (extension.EndsWith(VideoRecordingFile.DescriptorExtension) ||
                                         extension.EndsWith(AudioRecordingFile.DescriptorExtension));
        }


        /// <summary>
        /// The same suffix test as IsDescriptionFile, applied to the time-segment extensions.
        /// </summary>
        public static bool IsTimeSegmentFile(string fileName)
        {
            var extension = Path.GetExtension(fileName);
            return extension != null && (extension.EndsWith(VideoRecordingFile.TimeSegmentExtension) ||
                                         extension.EndsWith(AudioRecordingFile.TimeSegmentExtension));
        }

        /// <summary>
        /// The same suffix test again, applied to the media extensions.
        /// </summary>
        public static bool IsMediaFile(string fileName)
        {
            var extension = Path.GetExtension(fileName);
            return extension != null && (extension.EndsWith(VideoRecordingFile.MediaExtension) ||
                                         extension.EndsWith(AudioRecordingFile.MediaExtension));
        }


        /// <summary>
        /// The tilde is removed first, so "cam.dsv~" resolves to "dsv".
        /// </summary>
        public static string ResolveDescriptionTypeExtensionByFileName(string fileName)
        {
            return ResolveDescriptionTypeExtension(FilesUtils.GetFileExtesion(fileName, true));
        }


        /// <summary>
        /// A media file name itself throws here, since its stripped extension is neither a
        /// descriptor nor a time-segment one.
        /// </summary>
        public static string ResolveMediaTypeExtensionByFileName(string fileName)
        {
            return ResolveMediaTypeExtension(FilesUtils.GetFileExtesion(fileName, true));
        }

        public static string ResolveTimeSegmentExtensionByFileName(string fileName)
        {
            return ResolveTimeSegmentExtension(FilesUtils.GetFileExtesion(fileName, true));
        }

        /// <summary>
        /// Media types other than video and audio return null.
        /// </summary>
        public static string ResolveTimeSegmentExtensionByMediaType(MediaType mediaType)
        {
            switch (mediaType)
            {
                case MediaType.InVideo:
                    return VideoRecordingFile.TimeSegmentExtension;
                case MediaType.InAudio:
                    return AudioRecordingFile.TimeSegmentExtension;
            }

            return null;
        }


        /// <summary>
        /// Returns null for media types other than video and audio, as the time-segment version
        /// does.
        /// </summary>
        public static string ResolveMediaExtensionByMediaType(MediaType mediaType)
        {
            switch (mediaType)
            {
                case MediaType.InVideo:
                    return VideoRecordingFile.MediaExtension;

                case MediaType.InAudio:
                    return AudioRecordingFile.MediaExtension;
            }

            return null;
        }


        /// <summary>
        /// Video is tested before audio; a name matching neither gives MediaType.Unknown.
        /// </summary>
        public static MediaType ResolveMediaTypeOfFile(string mediaFileName)
        {
            var fileType = Path.GetExtension(mediaFileName);

            if ((fileType.EndsWith(VideoRecordingFile.MediaExtension))
                || (fileType.EndsWith(VideoRecordingFile.DescriptorExtension))
                || (fileType.EndsWith(VideoRecordingFile.TimeSegmentExtension)))
            {
                return MediaType.InVideo;
            }

            if ((fileType.EndsWith(AudioRecordingFile.MediaExtension))
                || (fileType.EndsWith(AudioRecordingFile.DescriptorExtension))
                || (fileType.EndsWith(AudioRecordingFile.TimeSegmentExtension)))
            {
                return MediaType.InAudio;
            }

            return MediaType.Unknown;
        }


        /// <summary>
        /// Each entry is the dot when addDot is set, then temp, then the extension, with video
        /// first and audio second; FilesUtils uses the dotted form to filter folder listings.
        /// </summary>
        public static string[] GetDescriptionFilesExtension(bool addDot)
        {
            var dot = string.Empty;
            var temp = string.Empty;
            if (addDot)
            {
                dot = ".";
            }

            return new[]
            {
                ExtensionCreator(dot, temp, VideoRecordingFile.DescriptorExtension),
                ExtensionCreator(dot, temp, AudioRecordingFile.DescriptorExtension),
            };
        }

        private static string ExtensionCreator(string dot, string temp, string extension)
        {
            return $"{dot}{temp}{extension}";
        }
    }
}
