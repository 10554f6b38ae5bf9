/*
 * Tests the login screen MainActivity shows when no token is stored. On first launch it keeps a
 * device id and lays out the token field and the save, scan and link views. Saving a typed token
 * opens TunnelActivity. Tapping or focusing the field pastes a clipboard token of the right
 * length, the link opens the token page, and Back does nothing. A stored token skips the login
 * screen altogether.
 */
using Android.Content;
using Android.Graphics;
using Android.Widget;
using LocaltonetSDK;
using Stubs;
using System.Text;
using Xunit;
using ZendeNia.Data;
using ZendeNia.StaticSource;

namespace ZendeNia.Tests
{
    public class LoginTests : AppTest
    {
        /// <summary>
        /// 33 characters long, the only length the paste tests accept.
        /// </summary>
        private const string Token = "0123456789abcdefghijklmnopqrstuvw";

        [Fact]
        public void FirstLaunchKeepsOneDeviceIdAndShowsTheLoginScreen()
        {
            Device.Launch(typeof(MainActivity));

            string id = CommonService.LoadData("DeviceId");
            // The id is a GUID string of 36 characters in the standard hyphenated form, and the
            // SDK receives exactly its ASCII bytes.
            Assert.True(Guid.TryParse(id, out _));
            Assert.Equal(Encoding.ASCII.GetBytes(id), SignalRClient.deviceId);
            Assert.Equal(36, SignalRClient.deviceId.Length);
            Assert.NotEmpty(CommonService.LoadData("AppStartedDate"));
            Assert.NotNull(StaticValues.wakeLock);
            // The views must appear in this order: field, save button, scan button, link.
            Assert.Equal(new[] { Resource.Id.authtokenText, Resource.Id.saveTokenButton, Resource.Id.buttonScan, Resource.Id.tvLocaltonet }, Device.Views.Select(v => v.Id));

            // NewProcess clears the statics but keeps stored data, so the relaunch must reuse the
            // saved id rather than generate a new one.
            NewProcess();
            Device.Launch(typeof(MainActivity));
            Assert.Equal(id, CommonService.LoadData("DeviceId"));
        }

        [Fact]
        public void SaveStoresTheTypedTokenAndOpensTheTunnelScreen()
        {
            var login = Device.Launch(typeof(MainActivity));
            View<Button>(Resource.Id.saveTokenButton).PerformClick();
            // Saving with an empty field stores nothing and leaves the login activity on top.
            Assert.Empty(CommonService.LoadData("Authtoken"));
            Assert.Same(login, Device.Top);

            View<EditText>(Resource.Id.authtokenText).Text = Token;
            View<Button>(Resource.Id.saveTokenButton).PerformClick();

            Assert.Equal(Token, CommonService.LoadData("Authtoken"));
            Assert.IsType<TunnelActivity>(Device.Top);
            Assert.DoesNotContain(login, Device.Stack);
        }

        [Fact]
        public void StoredTokenGoesStraightToTheTunnelScreen()
        {
            CommonService.SaveData("Authtoken", Token);

            Device.Launch(typeof(MainActivity));

            Assert.IsType<TunnelActivity>(Assert.Single(Device.Stack));
            // No views exist, so the login layout is never set.
            Assert.Empty(Device.Views);
        }

        [Fact]
        public void TapOrFocusPastesOnlyA33CharacterToken()
        {
            Device.Launch(typeof(MainActivity));
            var field = View<EditText>(Resource.Id.authtokenText);

            // The leading and trailing spaces are trimmed before the length check, so the token
            // still pastes.
            Device.Clipboard = "  " + Token + " ";
            field.PerformClick();
            Assert.Equal(Token, field.Text);

            field.Text = "";
            field.RequestFocus();
            Assert.Equal(Token, field.Text);

            field.Text = "typed";
            // With one extra character the clipboard is 34 long, so nothing is pasted and the
            // typed text stays.
            Device.Clipboard = Token + "x";
            field.PerformClick();
            Assert.Equal("typed", field.Text);
        }

        [Fact]
        public void LinkIsUnderlinedAndOpensTheTokenPage()
        {
            Device.Launch(typeof(MainActivity));
            var link = View<TextView>(Resource.Id.tvLocaltonet);

            link.PerformClick();

            Assert.True(link.PaintFlags.HasFlag(PaintFlags.UnderlineText));
            var intent = Device.Intents.Last();
            Assert.Equal(Intent.ActionView, intent.Action);
            Assert.Equal("https://localtonet.com/usertoken", intent.Data.ToString());
        }

        [Fact]
        public void BackDoesNothingOnTheLoginScreen()
        {
            var login = Device.Launch(typeof(MainActivity));

            // Back leaves the same login activity on top.
            Device.Back();

            Assert.Same(login, Device.Top);
        }
    }
}
