using Android.Widget;
using Stubs;
using Xunit;
using ZendeNia.Data;

namespace ZendeNia.Tests
{
    public class ScanTests : AppTest
    {
        /// <summary>
        /// The text the tests expect from decoding qr.png; it is 33 characters, the token length.
        /// </summary>
        private const string QrText = "QRtok3nFromTheCamera0123456789abc";

        private static EditText LaunchWithCamera(string image)
        {
            // The images sit in a data folder under the test output directory.
            Device.CameraImage = Path.Combine(AppContext.BaseDirectory, "data", image);
            Device.Launch(typeof(MainActivity));
            return View<EditText>(Resource.Id.authtokenText);
        }

        [Fact]
        public void ScanWaitsForTheCameraPermissionThenFillsTheField()
        {
            var field = LaunchWithCamera("qr.png");
            var scan = View<Button>(Resource.Id.buttonScan);

            scan.PerformClick();
            Device.Answer(7738, false);
            Assert.Contains("It is necessary for the application read barcode.", Device.Toasts);

            // A second tap only repeats the camera request (code 7738), and the field stays empty
            // until it is answered.
            scan.PerformClick();
            Assert.Contains(Device.Requests, r => r.Code == 7738 && r.Permissions.Single() == Android.Manifest.Permission.Camera);
            Assert.Empty(field.Text);

            Device.Answer(7738, true);
            Assert.Equal(QrText, field.Text);
            // A scan only fills the field; nothing is saved until the save button is pressed.
            Assert.Empty(CommonService.LoadData("Authtoken"));
        }

        [Theory]
        [InlineData(34, true)]
        [InlineData(22, false)]
        public void ScanRunsAtOnceWhenNoPermissionIsMissing(int sdk, bool granted)
        {
            Device.SdkInt = sdk;
            // At API 34 the permission is already granted; at API 22 no runtime permission is
            // checked. Either way the scan runs on the first tap.
            if (granted)
            {
                Device.Granted.Add(Android.Manifest.Permission.Camera);
            }
            var field = LaunchWithCamera("qr.png");

            View<Button>(Resource.Id.buttonScan).PerformClick();

            Assert.Equal(QrText, field.Text);
        }

        [Fact]
        public void ImageWithoutACodeLeavesTheField()
        {
            Device.Granted.Add(Android.Manifest.Permission.Camera);
            var field = LaunchWithCamera("blank.png");
            field.Text = "typed";

            View<Button>(Resource.Id.buttonScan).PerformClick();

            // With no code in the image the scan yields null, and the typed text is left as it
            // was.
            Assert.Equal("typed", field.Text);
        }
    }
}
