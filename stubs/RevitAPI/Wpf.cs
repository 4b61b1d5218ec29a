// Stand-in for the few WPF imaging types (PresentationCore) that Revit's ribbon takes; WPF does not run
// under Mono. They hold what they are given and load nothing.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

namespace System.Windows.Media
{
    public abstract class ImageSource
    {
    }
}

namespace System.Windows.Media.Imaging
{
    public enum BitmapCreateOptions { PreservePixelFormat }

    public enum BitmapCacheOption { Default }

    public class BitmapImage : ImageSource
    {
        public BitmapImage() { }

        public BitmapImage(Uri uriSource) { UriSource = uriSource; }

        public Uri UriSource { get; set; }
    }

    public class BitmapFrame : ImageSource
    {
        internal BitmapFrame(Stream stream) { Stream = stream; }

        internal Stream Stream { get; private set; }
    }

    public class BmpBitmapDecoder
    {
        public BmpBitmapDecoder(Stream bitmapStream, BitmapCreateOptions createOptions, BitmapCacheOption cacheOption)
        {
            // One frame that holds the stream; nothing is decoded.
            Frames = new ReadOnlyCollection<BitmapFrame>(new List<BitmapFrame> { new BitmapFrame(bitmapStream) });
        }

        public ReadOnlyCollection<BitmapFrame> Frames { get; private set; }
    }
}
