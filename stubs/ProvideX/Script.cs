// STAND-IN for the Sage 100 (MAS 90/200) ProvideX COM server "ProvideX.Script". Found by
// Microsoft.VisualBasic.Interaction.CreateObject("ProvideX.Script") when ProvideX.dll lies beside
// the program (Mono; on Windows the registered COM server answers instead). Init takes the MAS
// server folder; NewObject creates SY_Session and the business objects of ObjectRegistry.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace ProvideX
{
    [ComVisible(true)]
    [ProgId("ProvideX.Script")]
    [Guid("6E0F3C8B-7B0A-4C1E-9E4B-2C1D5A7B9F10")]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class Script : PvxObject
    {
        private string _path;

        public Script()
        {
            Method("Init", a => { Init(Str(a, 0)); return null; });
            Method("NewObject", a =>
            {
                object[] rest = new object[Math.Max(0, a.Length - 1)];
                if (rest.Length > 0)
                    Array.Copy(a, 1, rest, 0, rest.Length);
                return NewObject(Str(a, 0), rest);
            });
        }

        protected override string ObjectName { get { return "ProvideX.Script"; } }

        /// <summary>Points the host at the MAS server folder; throws when the folder does not exist.</summary>
        public void Init(string path)
        {
            string p = path ?? string.Empty;
            if (!Directory.Exists(p))
            {
                string alt = p.Replace('\\', '/');
                if (alt.Length == 0 || !Directory.Exists(alt))
                    throw new DirectoryNotFoundException("ProvideX.Script: the MAS 90/200 folder '" + path + "' does not exist.");
                p = alt;
            }
            _path = p;
        }

        /// <summary>
        /// Creates "SY_Session", or a business object: (name, session), (name, session, UDT table)
        /// or (name, session, module, batch type, 0) for SY_BatchManager_BUS.
        /// </summary>
        public object NewObject(string name, params object[] args)
        {
            if (_path == null)
                throw new InvalidOperationException("ProvideX.Script: Init has not been called.");
            if (string.Equals(name, "SY_Session", StringComparison.OrdinalIgnoreCase))
                return new SY_Session();

            SY_Session session = args != null && args.Length > 0 ? args[0] as SY_Session : null;
            if (session == null)
                throw new ArgumentException("ProvideX.Script: " + name + " needs an SY_Session as its first argument.");
            return ObjectRegistry.Create(session, name, args);
        }

        protected override bool TryGetProperty(string name, out object value)
        {
            value = null;
            return false;
        }
    }
}
