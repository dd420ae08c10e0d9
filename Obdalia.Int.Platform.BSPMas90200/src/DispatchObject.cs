using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Obdalia.Int.Platform.BSPMas90200
{
    /// <summary>
    /// Late-bound wrapper of a ProvideX (Sage 100) object. Calls go through IReflect when the
    /// object implements it, otherwise through the object's type, which reaches IDispatch for a
    /// COM object. By-reference results are written back into the argument array.
    /// </summary>
    public class DispatchObject : IDisposable
    {
        private const BindingFlags METHOD_FLAGS = BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;
        private const BindingFlags PROPERTY_FLAGS = BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;

        private object _oObject;

        /// <summary>
        /// Creates the object registered under the ProgID.
        /// </summary>
        public DispatchObject(string sProgId)
        {
            _oObject = Microsoft.VisualBasic.Interaction.CreateObject(sProgId);
            if (_oObject == null)
                throw new Exception("Cannot create object " + sProgId);
        }

        /// <summary>
        /// Wraps an object returned by another ProvideX call.
        /// </summary>
        public DispatchObject(object oObject)
        {
            if (oObject == null)
                throw new ArgumentNullException("oObject");
            // A wrapper passed in is unwrapped, so calls always reach the ProvideX object.
            DispatchObject oWrapper = oObject as DispatchObject;
            _oObject = oWrapper != null ? oWrapper.GetObject() : oObject;
        }

        /// <summary>
        /// The wrapped object, as passed back to ProvideX calls such as NewObject.
        /// </summary>
        public object GetObject()
        {
            return _oObject;
        }

        public object InvokeMethod(string sMethodName, params object[] oArgs)
        {
            return Invoke(sMethodName, METHOD_FLAGS, oArgs ?? new object[0], null);
        }

        /// <summary>
        /// Calls the method with every argument passed by reference; the values the method sets
        /// are in oArgs afterwards.
        /// </summary>
        public object InvokeMethodByRef(string sMethodName, object[] oArgs)
        {
            oArgs = oArgs ?? new object[0];
            ParameterModifier oModifier = new ParameterModifier(Math.Max(oArgs.Length, 1));
            for (int i = 0; i < oArgs.Length; i++)
                oModifier[i] = true;
            return Invoke(sMethodName, METHOD_FLAGS, oArgs, oArgs.Length > 0 ? new[] { oModifier } : null);
        }

        public object GetProperty(string sPropertyName)
        {
            return Invoke(sPropertyName, PROPERTY_FLAGS, new object[0], null);
        }

        private object Invoke(string sName, BindingFlags eFlags, object[] oArgs, ParameterModifier[] oModifiers)
        {
            if (_oObject == null)
                throw new ObjectDisposedException("DispatchObject");
            try
            {
                IReflect oReflect = _oObject as IReflect;
                if (oReflect != null && !(_oObject is Type))
                    return oReflect.InvokeMember(sName, eFlags, null, _oObject, oArgs, oModifiers, CultureInfo.InvariantCulture, null);
                return _oObject.GetType().InvokeMember(sName, eFlags, null, _oObject, oArgs, oModifiers, CultureInfo.InvariantCulture, null);
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                // The caller sees the error the object raised, not the reflection wrapper.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        public void Dispose()
        {
            object oObject = _oObject;
            _oObject = null;
            if (oObject != null && Marshal.IsComObject(oObject))
                Marshal.ReleaseComObject(oObject);
            else if (oObject is IDisposable)
                ((IDisposable)oObject).Dispose();
        }
    }
}
