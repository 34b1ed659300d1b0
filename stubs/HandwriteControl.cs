// Stand-in for the handwriting ActiveX control, which has no build for this system. AxHost makes it
// for the control's CLSID. It inks the pad that InitHandWrite names, recognizes the strokes with the
// zinnia library and Debian's simplified-Chinese model, and draws associated words from Debian's
// friso dictionary.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;

namespace RalroRia
{
    [Guid("81593EF9-F804-40E9-B750-3027E752DBCB")]
    public class HandwriteControl : _Handwrite, IConnectionPointContainer, IConnectionPoint
    {
        private const string ModelFile = "/usr/share/tegaki/models/zinnia/handwriting-zh_CN.model";
        private const string LexiconFile = "/usr/share/friso/dict/UTF-8/lex-main.lex";
        private const string Zinnia = "libzinnia.so.0";
        private static IntPtr recognizer;
        private static string[] lexicon;

        private readonly Dictionary<int, __Handwrite> sinks = new Dictionary<int, __Handwrite>();
        private readonly List<Stroke> strokes = new List<Stroke>();
        private int lastCookie;
        private Control pad;
        private Stroke current;
        private short count = 10;
        private bool mutilWord;
        private bool associate;
        private Color penColor = Color.Black;
        private float penWidth = 1;

        private class Stroke
        {
            public readonly List<Point> Points = new List<Point>();
            public Color Color;
            public float Width;
        }

        public uint PenColor { set { penColor = ColorTranslator.FromOle((int)value); } }

        // HIMETRIC, 0.01 mm, drawn at 96 dpi
        public short PenWidth { set { penWidth = Math.Max(1f, value * 96f / 2540f); } }

        public bool MutilWord { set { mutilWord = value; } }

        public bool Associate { set { associate = value; } }

        // Holds no licence and accepts no serial.
        public void SetSN(string sn)
        {
        }

        public void InitHandWrite(int nhwnd)
        {
            pad = Control.FromHandle(new IntPtr(nhwnd));
            pad.MouseDown += (sender, e) =>
            {
                if (e.Button != MouseButtons.Left) return;
                current = new Stroke { Color = penColor, Width = penWidth };
                current.Points.Add(e.Location);
                strokes.Add(current);
            };
            pad.MouseMove += (sender, e) =>
            {
                if (current == null) return;
                current.Points.Add(e.Location);
                pad.Invalidate();
            };
            pad.MouseUp += (sender, e) =>
            {
                if (current == null) return;
                current = null;
                Recognize();
            };
            pad.Paint += (sender, e) =>
            {
                foreach (Stroke stroke in strokes.Where(s => s.Points.Count > 1))
                    using (Pen pen = new Pen(stroke.Color, stroke.Width))
                        e.Graphics.DrawLines(pen, stroke.Points.ToArray());
            };
        }

        public void SetRecognizerCount(short nCount)
        {
            count = nCount;
        }

        public void GetAssociate(string word)
        {
            if (!associate) return;
            if (lexicon == null)
                lexicon = File.ReadLines(LexiconFile).Select(line => line.Split('/')[0]).ToArray();
            IEnumerable<string> words = lexicon.Where(w => w.Length > word.Length && w.StartsWith(word, StringComparison.Ordinal));
            string list = string.Join("\r\n", words.Take(count).Select(w => w.Substring(word.Length)));
            foreach (__Handwrite sink in sinks.Values.ToList())
                sink.OnAssociate(list);
        }

        public void ClearInk()
        {
            strokes.Clear();
            current = null;
            pad?.Invalidate();
        }

        // With MutilWord a stroke that starts right of the current character begins the next one;
        // candidate k joins the characters' k-th results.
        private void Recognize()
        {
            List<List<Stroke>> characters = new List<List<Stroke>>();
            foreach (Stroke stroke in strokes)
            {
                List<Stroke> last = characters.LastOrDefault();
                if (last == null || mutilWord && stroke.Points[0].X > last.SelectMany(s => s.Points).Max(p => p.X))
                    characters.Add(last = new List<Stroke>());
                last.Add(stroke);
            }
            List<string[]> results = characters.Select(Classify).ToList();
            IEnumerable<int> ranks = Enumerable.Range(0, results.Min(r => r.Length));
            string list = string.Join("\r\n", ranks.Select(k => string.Concat(results.Select(r => r[k]))));
            foreach (__Handwrite sink in sinks.Values.ToList())
                sink.OnRecognizer(list);
        }

        private string[] Classify(List<Stroke> character)
        {
            if (recognizer == IntPtr.Zero)
            {
                recognizer = zinnia_recognizer_new();
                zinnia_recognizer_open(recognizer, ModelFile);
            }
            // Each character is centred in a square as high as the pad.
            int side = pad.ClientSize.Height;
            List<Point> points = character.SelectMany(s => s.Points).ToList();
            int shift = (points.Min(p => p.X) + points.Max(p => p.X) - side) / 2;
            IntPtr ink = zinnia_character_new();
            zinnia_character_set_width(ink, (UIntPtr)side);
            zinnia_character_set_height(ink, (UIntPtr)side);
            for (int id = 0; id < character.Count; id++)
                foreach (Point point in character[id].Points)
                    zinnia_character_add(ink, (UIntPtr)id, point.X - shift, point.Y);
            IntPtr result = zinnia_recognizer_classify(recognizer, ink, (UIntPtr)count);
            zinnia_character_destroy(ink);
            if (result == IntPtr.Zero) return new string[0];
            string[] values = new string[(int)zinnia_result_size(result)];
            for (int i = 0; i < values.Length; i++)
                values[i] = Marshal.PtrToStringAnsi(zinnia_result_value(result, (UIntPtr)i));
            zinnia_result_destroy(result);
            return values;
        }

        /// <summary>
        /// An unknown IID yields a null connection point and no error, whereas a COM container
        /// reports CONNECT_E_NOCONNECTION.
        /// </summary>
        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            ppCP = riid == typeof(__Handwrite).GUID ? this : null;
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = ++lastCookie;
            sinks.Add(pdwCookie, (__Handwrite)pUnkSink);
        }

        /// <summary>
        /// A cookie that was never handed out is ignored here, whereas a COM connection point fails
        /// the call with CONNECT_E_NOCONNECTION.
        /// </summary>
        public void Unadvise(int dwCookie)
        {
            sinks.Remove(dwCookie);
        }

        /// <summary>
        /// These four throw, whereas the COM contract has them return an enumerator of connection
        /// points, the event interface's IID, the owning container and an enumerator of
        /// connections.
        /// </summary>
        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            throw new NotImplementedException();
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            throw new NotImplementedException();
        }

        [DllImport(Zinnia)] private static extern IntPtr zinnia_recognizer_new();
        [DllImport(Zinnia)] private static extern int zinnia_recognizer_open(IntPtr recognizer, string filename);
        [DllImport(Zinnia)] private static extern IntPtr zinnia_recognizer_classify(IntPtr recognizer, IntPtr character, UIntPtr nbest);
        [DllImport(Zinnia)] private static extern IntPtr zinnia_character_new();
        [DllImport(Zinnia)] private static extern void zinnia_character_set_width(IntPtr character, UIntPtr width);
        [DllImport(Zinnia)] private static extern void zinnia_character_set_height(IntPtr character, UIntPtr height);
        [DllImport(Zinnia)] private static extern int zinnia_character_add(IntPtr character, UIntPtr id, int x, int y);
        [DllImport(Zinnia)] private static extern void zinnia_character_destroy(IntPtr character);
        [DllImport(Zinnia)] private static extern UIntPtr zinnia_result_size(IntPtr result);
        [DllImport(Zinnia)] private static extern IntPtr zinnia_result_value(IntPtr result, UIntPtr i);
        [DllImport(Zinnia)] private static extern void zinnia_result_destroy(IntPtr result);
    }
}
