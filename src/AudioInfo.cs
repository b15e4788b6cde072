/*
 * Holds the properties of one audio stream and turns them into display text: a short codec label,
 * a bitrate and sample-rate summary, a target label with an optional delay, and a full line for
 * lists. Clone copies every field into a new instance.
 */
using System;

namespace FENSALIO
{
	public class AudioInfo:ICloneable
	{
		public string Codec;
		public int Channels;
		public int SampleRate;
		public int BitRate;
		public string Language;
		public string IsoLanguageCode;
		public int DelayMs;
		public int Id;
		public bool Selected;
		public int TargetType;

		public AudioInfo(string codec, int channels, int bitRate, int sampleRate, string language, string isoLanguageCode,  int id, bool selected, int targetType)
		{
			Codec = codec;
			Channels = channels;
			BitRate = bitRate;
			SampleRate = sampleRate;
			Language = language;
			IsoLanguageCode = isoLanguageCode;
			Id = id;
			Selected = selected;
			TargetType = targetType;
		}

		public string CodecFriendlyName
		{
			get
			{
				string res = Codec;

				// Listed codec strings map to short labels, and any other string is shown
				// unchanged. AC3 gives DD 5.1 only for exactly 6 channels, so 2 or 5 channels both
				// give DD 2.0.
				switch (Codec)
				{
					case "MPA1L2":
					case "MPA2L2":
						res = "MP2";
						break;
					case "MPA1L3":
					case "MPA2L3":
                        res = "MP3";
						break;
                    case "AC3":
                    case "A_AC3":
						res = (Channels == 6 ? "DD 5.1" : "DD 2.0");
						break;
					case "161":
						res = "WMA2";
						break;
				}

				return res;
			}
		}

		public string Description
		{
			get 
			{
				// A bitrate or sample rate of zero or less is left out. MP2 at 192 and 48000 gives
				// "MP2, 192k, 48000Hz", and with both values at zero it gives just "MP2".
				return string.Format("{0}{1}{2}", CodecFriendlyName, BitRate > 0 ? ", " + BitRate.ToString() + "k" : "", SampleRate>0 ? ", " + SampleRate.ToString() + "Hz" : "");
			}
			
		}

        public string TargetDescription
        {
            get
            {
                return string.Format("{0}{1}", Common.AudioTargetTypes[TargetType], DelayMs != 0 ? " (" + DelayMs.ToString() + "ms)" : "");
            }

        }

		public override string ToString()
		{
			return string.Format("{0}{1}{2}, {3}Hz, {4} Kanäle{5}, ID: {6}", CodecFriendlyName, 
                Codec != CodecFriendlyName ? " (" + Codec + ")" : "", 
				BitRate > 0 ? ", " + BitRate.ToString() + "k" : "",
				SampleRate, 
                Channels, 
                Language.Length>0 ? " (" + Language + ")" : "",
                Id);
		}

        public object Clone()
        {
            // DelayMs is not a constructor parameter, so it is copied after construction.
            return new AudioInfo(Codec, Channels, BitRate, SampleRate, Language, IsoLanguageCode, Id, Selected, TargetType) { DelayMs = DelayMs };
        }
	}
}
