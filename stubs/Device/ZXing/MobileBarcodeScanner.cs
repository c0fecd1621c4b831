// Stand-in for ZXing.Mobile's camera scanner: the host says what the camera sees; that text is drawn
// as a QR code and read back with ZXing.Net, so the answer is the reader's real Result (null when the
// scan is cancelled).
using System.Collections.Generic;
using System.Threading.Tasks;
using Stubs;
using ZXing.Common;
using ZXing.QrCode;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanner
    {
        sealed class Camera
        {
            public TaskCompletionSource<Result> Pending;
            public bool HasSeen;
            public string Seen;
        }

        static Camera State => Phone.Kept(() => new Camera());

        /// <summary>Opens the camera; answers what it sees, now if the host said so already, else when it does.</summary>
        public Task<Result> Scan()
        {
            Phone.Report("scanner", "open");
            var camera = State;
            if (camera.HasSeen)
            {
                camera.HasSeen = false;
                return Task.FromResult(Read(camera.Seen));
            }
            camera.Pending = new TaskCompletionSource<Result>();
            return camera.Pending.Task;
        }

        /// <summary>The camera sees TEXT as a QR code (null: the user cancels), for the open scan or the next.</summary>
        internal static void Sees(string text)
        {
            var camera = State;
            if (camera.Pending == null)
            {
                camera.HasSeen = true;
                camera.Seen = text;
                return;
            }
            var pending = camera.Pending;
            camera.Pending = null;
            pending.SetResult(Read(text));
        }

        static Result Read(string text)
        {
            if (text == null)
                return null;
            var code = new QRCodeWriter().encode(text, BarcodeFormat.QR_CODE, 300, 300, new Dictionary<EncodeHintType, object> { { EncodeHintType.CHARACTER_SET, "UTF-8" } });
            var pixels = new byte[code.Width * code.Height];
            for (var y = 0; y < code.Height; y++)
                for (var x = 0; x < code.Width; x++)
                    pixels[y * code.Width + x] = code[x, y] ? (byte)0 : (byte)255;
            var image = new BinaryBitmap(new HybridBinarizer(new RGBLuminanceSource(pixels, code.Width, code.Height, RGBLuminanceSource.BitmapFormat.Gray8)));
            return new QRCodeReader().decode(image);
        }
    }
}
