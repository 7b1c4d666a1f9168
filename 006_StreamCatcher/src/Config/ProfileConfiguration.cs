/*
 * Builds, on first request, one shared ProfileAdvisor and fills it with fixed tables that tie
 * decoder (Input) and encoder (Output) profile XML files to file extensions, audio/video stream
 * pairs and media descriptor GUIDs. GetInstance creates the single ProfileConfiguration lazily.
 * Its private constructor creates the advisor and then runs four Init methods, each of which fills
 * one table. Profile paths are the relative constants combined with SystemConfiguration's
 * ProfilesFolder, except in the last table, which receives the constants unchanged.
 */
using System;
using System.Collections.Generic;
using JalleTec.Media.Core.Base.Utils.MediaAnalyzer;
using JalleTec.Media.Core.Base.Utils;
using System.Windows.Forms;
using System.IO;

namespace StreamCatcher.Config
{
	public class ProfileConfiguration
	{
		/// <summary>
		/// Builds the instance on the first call only; later calls get the same object, so its
		/// tables are not rebuilt and a ProfilesFolder change after that first call is not
		/// reflected.
		/// </summary>
		public static ProfileConfiguration GetInstance()
		{
			if (mInstance == null)
			{
				mInstance = new ProfileConfiguration();
			}
			return mInstance;
		}

		/// <summary>
		/// Filled in the constructor, so it is non-null once GetInstance has returned.
		/// </summary>
		public ProfileAdvisor Advisor
		{
			get
			{
				return mAdvisor;
			}
		}

		#region Code Here
		#region Constant
		/// <summary>
		/// Paths relative to the profiles folder: the Input entries name decoder or capture
		/// profiles, and the Output entries name encoder or render profiles.
		/// </summary>
		private const string _mpegDecProfile = @"Input\MpegDec.xml";
		private const string _mp3DecProfile = @"Input\Mp3Dec.xml";
		private const string _wavDecProfile = @"Input\WavDec.xml";
		private const string _screenCapProfile = @"Input\ScreenCap.xml";
		private const string _deviceCapDecProfile = @"Input\DeviceCap.xml";

		private const string _mpeg1EncProfile = @"Output\Mpeg1Enc.xml";
		private const string _mpeg1VEncProfile = @"Output\Mpeg1EncVideoOnly.xml";
		private const string _mp3EncProfile = @"Output\Mp3Enc.xml";
		private const string _mp3AudioExtractEncProfile = @"Output\AudioExtractMp3Enc.xml";
		private const string _aviUncompEncProfile = @"Output\UncompAvi.xml";		
		private const string _wmvEncProfile = @"Output\WmvEnc.xml";
		private const string _videoRenderProfile = @"Output\VideoRender.xml";
		private const string _flashEncProfile = @"Output\H263Mp3Flash.xml";
		private const string _flashVEncProfile = @"Output\H263FlashVideoOnly.xml";

		#endregion
		#region Private member
		private static ProfileConfiguration mInstance = null;
		private ProfileAdvisor mAdvisor = null;
		#endregion
		#region Constructor
		/// <summary>
		/// The advisor must exist before the Init methods run, since each one writes into it. The
		/// first three Init methods each assign a fresh dictionary, so their order among themselves
		/// does not matter.
		/// </summary>
		private ProfileConfiguration()
		{
			mAdvisor = new ProfileAdvisor();
			this.InitProfile2AVStreamPair();
			this.InitProfile2FileExtension();
			this.InitProfile2MediaDescriptorGuid();
			this.InitProfile2Media2AVStreams();			
		}


		#endregion

		#region Private Method

		/// <summary>
		/// Only the three file-based input profiles (MPEG, MP3, WAV) get extensions, stored
		/// lower-case with the leading dot; for example, MpegDec.xml gets .mpg and .mpeg. The
		/// capture profiles have no entry.
		/// </summary>
		private void InitProfile2FileExtension()
		{
			mAdvisor.Profile2FileExtension = new Dictionary<ProfileItem, List<string>>();
			ProfileItem item;
			List<string> exts;
			// Path.Combine appends the relative constant to the folder; for example, a folder
			// Profiles and Input\MpegDec.xml give Profiles\Input\MpegDec.xml.
			string profilesFolder = SystemConfiguration.GetInstance().ProfilesFolder;
			item = new ProfileItem(ProfileType.Input, Path.Combine(profilesFolder, _mpegDecProfile));
			exts = new List<string>();
			exts.Add(".mpg");
			exts.Add(".mpeg");
			// Dictionary.Add throws ArgumentException if an equal key is already present, so each
			// profile can appear once per table.
			mAdvisor.Profile2FileExtension.Add(item, exts);

			item = new ProfileItem( ProfileType.Input, Path.Combine(profilesFolder, _mp3DecProfile));
			exts = new List<string>();
			exts.Add(".mp3");
			mAdvisor.Profile2FileExtension.Add(item, exts);
			
			item = new ProfileItem( ProfileType.Input, Path.Combine(profilesFolder, _wavDecProfile));
			exts = new List<string>();
			exts.Add(".wav");
			mAdvisor.Profile2FileExtension.Add(item, exts);
		}

		/// <summary>
		/// Lists, per profile, the stream-descriptor pairs it accepts or produces; AVStreamPair
		/// takes the audio ID first and the video ID second. A missing side is filled with NoAudio
		/// or NoVideo rather than left out, so the MP3 decoder yields (Mp3, NoVideo).
		/// </summary>
		private void InitProfile2AVStreamPair()
		{
			string profilesFolder = SystemConfiguration.GetInstance().ProfilesFolder;
			mAdvisor.Profile2AVStreamPair = new Dictionary<ProfileItem, List<AVStreamPair>>();
			ProfileItem item = null;
			List<AVStreamPair> pairs = null;

			// The MPEG decoder accepts all four combinations of MPEG-1/MPEG-2 audio with
			// MPEG-1/MPEG-2 video.
			item = new ProfileItem(ProfileType.Input, Path.Combine(profilesFolder, _mpegDecProfile));
			pairs = new List<AVStreamPair>();
			pairs.Add(new AVStreamPair(StreamDescriptorIDs.Mpeg1Audio, StreamDescriptorIDs.Mpeg1Video));
			pairs.Add(new AVStreamPair(StreamDescriptorIDs.Mpeg1Audio, StreamDescriptorIDs.Mpeg2Video));
			pairs.Add(new AVStreamPair(StreamDescriptorIDs.Mpeg2Audio, StreamDescriptorIDs.Mpeg2Video));
			pairs.Add(new AVStreamPair(StreamDescriptorIDs.Mpeg2Audio, StreamDescriptorIDs.Mpeg1Video));
			mAdvisor.Profile2AVStreamPair.Add(item, pairs);


			item = new ProfileItem(ProfileType.Input, Path.Combine(profilesFolder, _mp3DecProfile));
			pairs = new List<AVStreamPair>();
			pairs.Add(new AVStreamPair(StreamDescriptorIDs.Mp3, StreamDescriptorIDs.NoVideo));
			mAdvisor.Profile2AVStreamPair.Add(item, pairs);

			item = new ProfileItem(ProfileType.Input, Path.Combine(profilesFolder, _wavDecProfile));
			pairs = new List<AVStreamPair>();
			pairs.Add(new AVStreamPair(StreamDescriptorIDs.UncompressedAudio, StreamDescriptorIDs.NoVideo));
			mAdvisor.Profile2AVStreamPair.Add(item, pairs);

			item = new ProfileItem(ProfileType.Input, Path.Combine(profilesFolder, _screenCapProfile));
			pairs = new List<AVStreamPair>();
			pairs.Add(new AVStreamPair(StreamDescriptorIDs.AudioCapture, StreamDescriptorIDs.BsScreenCapture));
			mAdvisor.Profile2AVStreamPair.Add(item, pairs);

			// The MPEG-1 encoder writes only MPEG-1 video but takes either MPEG-1 or MPEG-2 audio;
			// the video-only profile below pairs NoAudio with MPEG-1 video.
			item = new ProfileItem(ProfileType.Output, Path.Combine(profilesFolder, _mpeg1EncProfile));
			pairs = new List<AVStreamPair>();
			pairs.Add(new AVStreamPair(StreamDescriptorIDs.Mpeg1Audio, StreamDescriptorIDs.Mpeg1Video));
			pairs.Add(new AVStreamPair(StreamDescriptorIDs.Mpeg2Audio, StreamDescriptorIDs.Mpeg1Video));
			mAdvisor.Profile2AVStreamPair.Add(item, pairs);

			item = new ProfileItem(ProfileType.Output, Path.Combine(profilesFolder, _mpeg1VEncProfile));
			pairs = new List<AVStreamPair>();
			pairs.Add(new AVStreamPair(StreamDescriptorIDs.NoAudio, StreamDescriptorIDs.Mpeg1Video));
			mAdvisor.Profile2AVStreamPair.Add(item, pairs);

			item = new ProfileItem(ProfileType.Output, Path.Combine(profilesFolder, _flashEncProfile));
			pairs = new List<AVStreamPair>();
			pairs.Add(new AVStreamPair(StreamDescriptorIDs.Mp3, StreamDescriptorIDs.H263));
			mAdvisor.Profile2AVStreamPair.Add(item, pairs);



			item = new ProfileItem(ProfileType.Output, Path.Combine(profilesFolder, _mp3EncProfile));
			pairs = new List<AVStreamPair>();
			pairs.Add(new AVStreamPair(StreamDescriptorIDs.Mp3, StreamDescriptorIDs.NoVideo));
			mAdvisor.Profile2AVStreamPair.Add(item, pairs);

			// The audio-extract profile gets the same single (Mp3, NoVideo) pair as the plain MP3
			// encoder.
			item = new ProfileItem(ProfileType.Output, Path.Combine(profilesFolder, _mp3AudioExtractEncProfile));
			pairs = new List<AVStreamPair>();
            pairs.Add(new AVStreamPair(StreamDescriptorIDs.Mp3, StreamDescriptorIDs.NoVideo));
			mAdvisor.Profile2AVStreamPair.Add(item, pairs);

			item = new ProfileItem(ProfileType.Output, Path.Combine(profilesFolder, _aviUncompEncProfile));
			pairs = new List<AVStreamPair>();
			pairs.Add(new AVStreamPair(StreamDescriptorIDs.UncompressedAudio, StreamDescriptorIDs.UncompressedVideo));
			mAdvisor.Profile2AVStreamPair.Add(item, pairs);

			item = new ProfileItem(ProfileType.Output, Path.Combine(profilesFolder, _wmvEncProfile));
			pairs = new List<AVStreamPair>();
			pairs.Add(new AVStreamPair(StreamDescriptorIDs.WMA, StreamDescriptorIDs.WMV));
			mAdvisor.Profile2AVStreamPair.Add(item, pairs);
		}

		/// <summary>
		/// Ties each profile to the media descriptor GUIDs it handles, and one decoder can cover
		/// several; for example, the MPEG decoder lists Mpeg1, VCD, Mpeg2, SVCD and DVD. The
		/// device-capture and video-render profiles appear in this table but not in the stream-pair
		/// table.
		/// </summary>
		private void InitProfile2MediaDescriptorGuid()
		{
			string profilesFolder = SystemConfiguration.GetInstance().ProfilesFolder;
			mAdvisor.Profile2MediaDescriptorGuid = new Dictionary<ProfileItem, List<Guid>>();
			ProfileItem item = null;

			List<Guid> ids = null;

			item = new ProfileItem(ProfileType.Input, Path.Combine(profilesFolder, _mpegDecProfile));
			ids = new List<Guid>();
			ids.Add(MediaDescriptorIDs.Mpeg1);
			ids.Add(MediaDescriptorIDs.VCD);
			ids.Add(MediaDescriptorIDs.Mpeg2);
			ids.Add(MediaDescriptorIDs.SVCD);
			ids.Add(MediaDescriptorIDs.DVD);
			mAdvisor.Profile2MediaDescriptorGuid.Add(item, ids);

			item = new ProfileItem(ProfileType.Input,Path.Combine(profilesFolder, _mp3DecProfile));
			ids = new List<Guid>();
			ids.Add(MediaDescriptorIDs.Mp3);
			mAdvisor.Profile2MediaDescriptorGuid.Add(item, ids);

			item = new ProfileItem(ProfileType.Input, Path.Combine(profilesFolder, _wavDecProfile));
			ids = new List<Guid>();
			ids.Add(MediaDescriptorIDs.Wav);
			mAdvisor.Profile2MediaDescriptorGuid.Add(item, ids);

			item = new ProfileItem(ProfileType.Input, Path.Combine(profilesFolder, _screenCapProfile));
			ids = new List<Guid>();
			ids.Add(MediaDescriptorIDs.Capture);
			mAdvisor.Profile2MediaDescriptorGuid.Add(item, ids);

			item = new ProfileItem(ProfileType.Input, Path.Combine(profilesFolder, _deviceCapDecProfile));
			ids = new List<Guid>();
			ids.Add(MediaDescriptorIDs.WebCamCapture);
			mAdvisor.Profile2MediaDescriptorGuid.Add(item, ids);

			item = new ProfileItem(ProfileType.Output, Path.Combine(profilesFolder, _mpeg1EncProfile));
			ids = new List<Guid>();
			ids.Add(MediaDescriptorIDs.Mpeg1);
			mAdvisor.Profile2MediaDescriptorGuid.Add(item, ids);

			item = new ProfileItem(ProfileType.Output, Path.Combine(profilesFolder, _flashEncProfile));
			ids = new List<Guid>();
			ids.Add(MediaDescriptorIDs.Flash);
			mAdvisor.Profile2MediaDescriptorGuid.Add(item, ids);

			item = new ProfileItem(ProfileType.Output, Path.Combine(profilesFolder, _mp3EncProfile));
			ids = new List<Guid>();
			ids.Add(MediaDescriptorIDs.Mp3);
			mAdvisor.Profile2MediaDescriptorGuid.Add(item, ids);

			item = new ProfileItem(ProfileType.Output, Path.Combine(profilesFolder, _aviUncompEncProfile));
			ids = new List<Guid>();
			ids.Add(MediaDescriptorIDs.Uncompressed);
			mAdvisor.Profile2MediaDescriptorGuid.Add(item, ids);

			item = new ProfileItem(ProfileType.Output, Path.Combine(profilesFolder, _videoRenderProfile));
			ids = new List<Guid>();
			ids.Add(MediaDescriptorIDs.VideoRender);
			mAdvisor.Profile2MediaDescriptorGuid.Add(item, ids);

			item = new ProfileItem(ProfileType.Output, Path.Combine(profilesFolder, _wmvEncProfile));
			ids = new List<Guid>();
			ids.Add(MediaDescriptorIDs.Asf);
			mAdvisor.Profile2MediaDescriptorGuid.Add(item, ids);
		}

		/// <summary>
		/// Passes the advisor combinations of output media descriptor, video stream, audio stream
		/// and profile constant. Unlike AVStreamPair, these calls give the video ID before the
		/// audio ID. One profile can serve several combinations: Asf with WMV+WMA and with
		/// WMV+NoAudio both name WmvEnc.xml, while Mpeg1 with NoAudio names the separate video-only
		/// profile.
		/// </summary>
		private void InitProfile2Media2AVStreams()
		{
			string profilesFolder = SystemConfiguration.GetInstance().ProfilesFolder;
			
			mAdvisor.AddProfile2Media2AVStream(ProfileType.Output, MediaDescriptorIDs.Mpeg1, 
				StreamDescriptorIDs.Mpeg1Video, StreamDescriptorIDs.Mpeg1Audio, 
				_mpeg1EncProfile);
			mAdvisor.AddProfile2Media2AVStream(ProfileType.Output, MediaDescriptorIDs.Mpeg1, 
				StreamDescriptorIDs.Mpeg1Video, StreamDescriptorIDs.Mpeg2Audio, 
				_mpeg1EncProfile);
			mAdvisor.AddProfile2Media2AVStream(ProfileType.Output, MediaDescriptorIDs.Mpeg1, 
				StreamDescriptorIDs.Mpeg1Video, StreamDescriptorIDs.NoAudio,
				_mpeg1VEncProfile);			

			// Flash output names the H263+MP3 profile when audio is present and the H263
			// video-only profile for NoAudio.
			mAdvisor.AddProfile2Media2AVStream(ProfileType.Output, MediaDescriptorIDs.Flash,
				StreamDescriptorIDs.H263, StreamDescriptorIDs.Mp3, _flashEncProfile);
			mAdvisor.AddProfile2Media2AVStream(ProfileType.Output, MediaDescriptorIDs.Flash,
				StreamDescriptorIDs.H263, StreamDescriptorIDs.NoAudio, _flashVEncProfile);
			
			mAdvisor.AddProfile2Media2AVStream(ProfileType.Output, MediaDescriptorIDs.Asf,
				StreamDescriptorIDs.WMV, StreamDescriptorIDs.WMA, _wmvEncProfile);
			mAdvisor.AddProfile2Media2AVStream(ProfileType.Output, MediaDescriptorIDs.Asf,
				StreamDescriptorIDs.WMV, StreamDescriptorIDs.NoAudio, _wmvEncProfile);
			mAdvisor.AddProfile2Media2AVStream(ProfileType.Output, MediaDescriptorIDs.Avi,
				StreamDescriptorIDs.UncompressedVideo, StreamDescriptorIDs.UncompressedAudio, _aviUncompEncProfile);
			mAdvisor.AddProfile2Media2AVStream(ProfileType.Output, MediaDescriptorIDs.Avi,
				StreamDescriptorIDs.UncompressedVideo, StreamDescriptorIDs.NoAudio, _aviUncompEncProfile);
			// MP3 output pairs NoVideo with Mp3 audio, in the same video-then-audio order.
			mAdvisor.AddProfile2Media2AVStream(ProfileType.Output, MediaDescriptorIDs.Mp3,
				StreamDescriptorIDs.NoVideo, StreamDescriptorIDs.Mp3, _mp3EncProfile);
		}
		#endregion

		#endregion
	}
}
