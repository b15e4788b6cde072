/*
 * Holds a source's video parameters as public fields and copies them through ICloneable. Clone is
 * shallow, but every field is a string, an int or a decimal, so changing a copy's fields leaves
 * the original unchanged. ConversionType has a single value, Encode.
 */
using System;

namespace FENSALIO
{
    public enum ConversionType
    {
        Encode
    }

    public class VideoInfo : ICloneable
    {
        public string Codec;
        public int BitRate;
        public int ResolutionX;
        public int ResolutionY;
        public string AspectRatio;
        public decimal AspectRatioValue;
        public string FrameRate;

        public VideoInfo(string codec, int bitRate, int resolutionX, int resolutionY, string aspectRatio, decimal aspectRatioValue, string frameRate)
        {
            Codec = codec;
            BitRate = bitRate;
            ResolutionX = resolutionX;
            ResolutionY = resolutionY;
            AspectRatio = aspectRatio;
            AspectRatioValue = aspectRatioValue;
            FrameRate = frameRate;
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
