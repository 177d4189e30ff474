using System;
using com.renterix.security.asn1processor;

namespace com.renterix.security
{
    /// <summary>
    /// Esta clase se utiliza para obtener las propiedes de las extensiones
    /// </summary>
    public class Extensions
    {
        /// <summary>
        /// Resolves each extension OID to its descriptive name.
        /// </summary>
        private  Oid oid = new Oid();

        /// <summary>
        /// Returns null, not an empty array, when asn1Extensions is null. Callers check for null
        /// before reading Length.
        /// </summary>
        public Extension[] GetExtensions(Asn1Node asn1Extensions)
        {
            Extension[] _extensions = null;
            if (asn1Extensions != null)
            {
                // One entry per child node, so the array has no gaps.
                _extensions = new Extension[asn1Extensions.ChildNodeCount];
                for (int i = 0; i < asn1Extensions.ChildNodeCount; i++)
                {
                    // Paths are relative to the extensions node: child i, then its first child,
                    // whose item 0 is the OID and item 1 the value, or the critical flag that then
                    // comes before it. For example, i = 2 gives "/2/0/0" and "/2/0/1".
                    string oidPath = string.Format("/{0}/0/0", Convert.ToString(i));
                    string valuePath = string.Format("/{0}/0/1", Convert.ToString(i));

                    Extension extension = new Extension();
                    extension.ExtnID = asn1Extensions.GetDescendantNodeByPath(oidPath).GetDataStr(false).Trim();
                    extension.ExtnName = oid.GetOidName(extension.ExtnID);
                    // The critical flag is an optional BOOLEAN (tag 0x01), false when absent; when
                    // present, the value is item 2.
                    extension.Critical = false;
                    Asn1Node criticalNode = asn1Extensions.GetDescendantNodeByPath(valuePath);
                    if (criticalNode.Tag == 0x01)
                    {
                        extension.Critical = criticalNode.Data[0] != 0x00;
                        valuePath = string.Format("/{0}/0/2", Convert.ToString(i));
                    }
                    // Text is trimmed; a missing node at this path would throw, and nothing here
                    // catches it.
                    extension.ExtnValue = asn1Extensions.GetDescendantNodeByPath(valuePath).GetDataStr(false).Trim();
                    _extensions[i] = extension;
                }
            }
            return _extensions;
        }
    }
}
