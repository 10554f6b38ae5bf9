// Stand-in for ZXing.Net.Mobile's scanner, which no registry here serves: the camera is the PNG
// at Stubs.Device.CameraImage, read with StbImageSharp and decoded with ZXing.Net.
using StbImageSharp;
using Stubs;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanner
    {
        public static void Initialize(Android.App.Application app) { }

        public static void Uninitialize(Android.App.Application app) { }

        /// <summary>The code the camera sees; null when it sees none, as when a scan is cancelled.</summary>
        public Task<Result> Scan()
        {
            if (!File.Exists(Device.CameraImage))
            {
                return Task.FromResult<Result>(null);
            }
            var image = ImageResult.FromMemory(File.ReadAllBytes(Device.CameraImage), ColorComponents.RedGreenBlueAlpha);
            return Task.FromResult(new BarcodeReaderGeneric().Decode(new RGBLuminanceSource(image.Data, image.Width, image.Height, RGBLuminanceSource.BitmapFormat.RGBA32)));
        }

        public void Cancel() { }
    }
}
