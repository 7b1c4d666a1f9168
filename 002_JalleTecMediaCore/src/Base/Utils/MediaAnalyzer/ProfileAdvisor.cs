using System;
using System.Collections.Generic;

namespace JalleTec.Media.Core.Base.Utils.MediaAnalyzer
{
    public enum ProfileType
    {
        Input,
        Output,
        Encoding,
        Demux
    }

    /// <summary>A profile file and its kind; equal when both are equal.</summary>
    public class ProfileItem
    {
        public ProfileItem(ProfileType type, string path)
        {
            Type = type;
            Path = path;
        }

        public ProfileType Type { get; private set; }

        public string Path { get; private set; }

        public override bool Equals(object obj)
        {
            var other = obj as ProfileItem;
            return other != null && other.Type == Type && string.Equals(other.Path, Path, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return Type.GetHashCode() ^ (Path ?? "").ToLowerInvariant().GetHashCode();
        }
    }

    /// <summary>The audio and the video stream type of a media, as DirectShow subtypes.</summary>
    public class AVStreamPair
    {
        public AVStreamPair(Guid audio, Guid video)
        {
            Audio = audio;
            Video = video;
        }

        public Guid Audio { get; private set; }

        public Guid Video { get; private set; }
    }

    /// <summary>Finds the graph profiles that fit a media or its streams.</summary>
    public class ProfileAdvisor
    {
        public Dictionary<ProfileItem, List<string>> Profile2FileExtension { get; set; }

        public Dictionary<ProfileItem, List<AVStreamPair>> Profile2AVStreamPair { get; set; }

        public Dictionary<ProfileItem, List<Guid>> Profile2MediaDescriptorGuid { get; set; }

        /// <summary>Profiles by kind, media and the video and audio stream types.</summary>
        private readonly Dictionary<string, string> mMedia2AVStreamProfiles = new Dictionary<string, string>();

        private static string Media2AVStreamKey(ProfileType type, Guid media, Guid video, Guid audio)
        {
            return type + "|" + media + "|" + video + "|" + audio;
        }

        /// <summary>Registers a profile for a media with the given streams; a later one replaces an earlier.</summary>
        public void AddProfile2Media2AVStream(ProfileType type, Guid media, Guid video, Guid audio, string profile)
        {
            mMedia2AVStreamProfiles[Media2AVStreamKey(type, media, video, audio)] = profile;
        }

        /// <summary>The profile registered for the media and streams, or null.</summary>
        public string GetProfileFromMediaAndAVStreams(ProfileType type, Guid media, Guid video, Guid audio)
        {
            string profile;
            return mMedia2AVStreamProfiles.TryGetValue(Media2AVStreamKey(type, media, video, audio), out profile) ? profile : null;
        }

        /// <summary>The first profile of the kind that serves the media, or null.</summary>
        public string GetProfileFromMediaDescriptorGuid(ProfileType type, Guid media)
        {
            if (Profile2MediaDescriptorGuid == null)
            {
                return null;
            }
            foreach (KeyValuePair<ProfileItem, List<Guid>> entry in Profile2MediaDescriptorGuid)
            {
                if (entry.Key.Type == type && entry.Value.Contains(media))
                {
                    return entry.Key.Path;
                }
            }
            return null;
        }

        /// <summary>
        /// The profiles whose stream pairs hold the given video and audio subtypes. Encoding asks
        /// for the decoding (input) profiles of such streams.
        /// </summary>
        public List<string> GetProfilesFromSubtypes(ProfileType type, Guid video, Guid audio)
        {
            if (Profile2AVStreamPair == null)
            {
                return null;
            }
            ProfileType wanted = type == ProfileType.Encoding ? ProfileType.Input : type;
            var result = new List<string>();
            foreach (KeyValuePair<ProfileItem, List<AVStreamPair>> entry in Profile2AVStreamPair)
            {
                if (entry.Key.Type == wanted && entry.Value.Exists(p => p.Video == video && p.Audio == audio))
                {
                    result.Add(entry.Key.Path);
                }
            }
            return result.Count > 0 ? result : null;
        }
    }
}
