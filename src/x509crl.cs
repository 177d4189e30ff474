/*
 * Parses a certificate revocation list, given as a decoded Asn1Node tree, into plain objects and
 * looks up serial numbers in it. The Asn1Node constructor checks the outer tag and calls Load.
 * Load sorts the tbsCertList children by tag into version, signature, issuer, dates, revoked
 * entries and extensions. It passes the issuer to Dn, the revoked entries to RevokedCertificates
 * and the extensions to LoadCrlExtensions. All results land in the TbsCertList instance made by
 * the parameterless constructor, which must exist before Load runs, and IsRevocated searches the
 * parsed entries by normalized serial number.
 */
using System;
using System.Collections.Generic;
using com.renterix.security.asn1processor;

namespace com.renterix.security
{
    /// <summary>
    /// Holds the parsed CRL: TbsCertList for the signed content, plus the outer signature algorithm
    /// and signature value; the nested types model the parts of the list.
    /// </summary>
    public class X509crl
    {
        /// <summary>
        /// One lookup instance is shared by Load for both the inner and the outer signature
        /// algorithm names.
        /// </summary>
        Oid oid = new Oid();

        /// <summary>
        /// Constructor
        /// </summary>
        public X509crl()
        {
            // Load writes into TbsCertList without creating it, so every path into Load must pass
            // through this constructor first; the Asn1Node constructor reaches it through this().
            this.TbsCertList = new TBSCertList();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="asn1">Nodo Asn1</param>
        public X509crl(Asn1Node asn1)
            : this()
        {
            // The outer element must be a SEQUENCE (tag 0x30); any other tag is rejected before
            // parsing starts. This throw sits outside the try below, so its message is not wrapped
            // a second time.
            if (asn1.Tag != (byte)0x30)
                throw new ArgumentException(BaseImp.GetResult(Properties.Resources._600032, null).Description);
            try
            {
                // Load fills fields as it goes, but if it throws, the constructor throws too and
                // the partly filled object is never handed back.
                this.Load(asn1);
            }
            catch (Exception ex)
            {
                // Any exception raised inside Load is rethrown as an ArgumentException whose
                // description comes from resource _600031, with the original message as its
                // argument; only that message is passed on.
                throw new ArgumentException(BaseImp.GetResult(Properties.Resources._600031, new object[] { ex.Message }).Description);
            }
        }

        /// <summary>
        /// Elementos de la lista de revocación
        /// </summary>
        public TBSCertList TbsCertList { get; set; }

        /// <summary>
        /// Algoritmo de firma
        /// </summary>
        public ObjectIdentifier SignatureAlgorithm { get; set; }

        /// <summary>
        /// Valor de la firma
        /// </summary>
        public string SignatureValue { get; set; }

        /// <summary>
        /// Cargar CRL
        /// </summary>
        /// <param name="asn1">Nodo Asn1</param>
        public void Load(Asn1Node asn1)
        {
            // The three top-level elements are taken by position: the signed list at /0, the outer
            // signature algorithm at /1 and the signature value at /2.
            Asn1Node tbsCertListNode = asn1.GetDescendantNodeByPath("/0");
            Asn1Node signatureAlgorithmNode = asn1.GetDescendantNodeByPath("/1");
            Asn1Node signatureValueNode = asn1.GetDescendantNodeByPath("/2");

            // Each slot stays null unless a child with the matching tag turns up, and each later
            // step runs only for the slots that were filled.
            Asn1Node versionNode = null;
            Asn1Node signatureNode = null;
            Asn1Node issuerNode = null;
            Asn1Node thisUpdateNode = null;
            Asn1Node nextUpdateNode = null;
            Asn1Node revokedCertificatesNode = null;
            Asn1Node crlExtensionsNode = null;

            // Children are matched by tag rather than by position, so an optional element that is
            // missing does not shift the others. Tags handled: INTEGER 0x02, UTCTime 0x17,
            // SEQUENCE 0x30 and the context-specific wrapper 0xA0 around the extensions; children
            // with any other tag are passed over.
            for (int i = 0; i < tbsCertListNode.ChildNodeCount; i++)
            {
                // If more than one INTEGER appears, the last one becomes the version.
                if (tbsCertListNode.GetChildNode(i).Tag == 0x02)
                    versionNode = tbsCertListNode.GetChildNode(i);
                else if (tbsCertListNode.GetChildNode(i).Tag == 0x17)
                {
                    // The first UTCTime becomes thisUpdate and any later one becomes nextUpdate,
                    // so a third time would overwrite the second.
                    if (thisUpdateNode == null)
                        thisUpdateNode = tbsCertListNode.GetChildNode(i);
                    else
                        nextUpdateNode = tbsCertListNode.GetChildNode(i);
                }
                else if (tbsCertListNode.GetChildNode(i).Tag == 0x30)
                {
                    // SEQUENCE children are assigned in the order they appear: first the signature
                    // algorithm, then the issuer name, then the revoked list. A fourth SEQUENCE is
                    // ignored.
                    if (signatureNode == null)
                        signatureNode = tbsCertListNode.GetChildNode(i);
                    else if (issuerNode == null)
                        issuerNode = tbsCertListNode.GetChildNode(i);
                    else if (revokedCertificatesNode == null)
                        revokedCertificatesNode = tbsCertListNode.GetChildNode(i);
                }
                else if (tbsCertListNode.GetChildNode(i).Tag == 0xA0)
                    crlExtensionsNode = tbsCertListNode.GetChildNode(i);
            }

            // When no version INTEGER is present, Version stays null.
            if (versionNode != null)
            {
                // The version number counts from zero, so the value 1 becomes "V2". Example: data
                // byte 0x01 gives BytesToLong 1, text "1", int 1 and Version "V2". The values 0, 2
                // and above leave Version null.
                if (System.Convert.ToInt32(Asn1Util.BytesToLong(versionNode.Data).ToString()) == 1)
                    this.TbsCertList.Version = "V2";
            }

            // Signature is replaced with a new object each time Load runs.
            if (signatureNode != null)
            {
                TbsCertList.Signature = new ObjectIdentifier();
                // The algorithm OID is the first child of the algorithm SEQUENCE; its readable
                // name comes from the shared Oid lookup.
                TbsCertList.Signature.Oid = signatureNode.GetChildNode(0).GetDataStr(false).Trim();
                TbsCertList.Signature.Name = oid.GetOidName(TbsCertList.Signature.Oid);
            }

            if (issuerNode != null)
            {
                // Dn parses each attribute set of the issuer name into per-attribute lists.
                TbsCertList.Issuer = new Dn(issuerNode);

            }
            if (thisUpdateNode != null)
            {

                // AuxFunctions.DateTimeFromString converts the trimmed time text into a DateTime.
                TbsCertList.ThisUpdate = AuxFunctions.DateTimeFromString(thisUpdateNode.GetDataStr(false).Trim());
            }

            if (nextUpdateNode != null)
                TbsCertList.NextUpdate = AuxFunctions.DateTimeFromString(nextUpdateNode.GetDataStr(false).Trim());

            if (revokedCertificatesNode != null)
            {
                // RevokedCertificates parses all entries in its constructor, so the list is
                // complete once this line returns.
                TbsCertList.RevokedCertificates = new RevokedCertificates(revokedCertificatesNode);
            }

            if (crlExtensionsNode != null)
            {
                // Extensions are read only after the core fields. They fill only extension
                // properties of TbsCertList, so the order does not change the results above.
                this.LoadCrlExtensions(crlExtensionsNode);
            }


            if (signatureAlgorithmNode != null)
            {
                this.SignatureAlgorithm = new ObjectIdentifier();
                // The outer algorithm is read the same way as the inner Signature and is stored as
                // a separate ObjectIdentifier.
                this.SignatureAlgorithm.Oid = signatureAlgorithmNode.GetDescendantNodeByPath("/0").GetDataStr(false).Trim();
                this.SignatureAlgorithm.Name = oid.GetOidName(SignatureAlgorithm.Oid);
            }

            // The signature is kept as the trimmed text that GetDataStr returns; no signature
            // check happens in this class.
            if (signatureValueNode != null)
                this.SignatureValue = signatureValueNode.GetDataStr(false).Trim();
        }

        /// <summary>
        /// Walks the extensions inside the [0] wrapper and fills TbsCertList properties for the
        /// extension OIDs it handles. Entries whose first element is not an OID (0x06) are skipped,
        /// as are OIDs not listed. Each handled extension is read from fixed child paths under that
        /// entry.
        /// </summary>
        private void LoadCrlExtensions(Asn1Node tbsCertListcrlExtensionsNode)
        {
            // The wrapper holds one SEQUENCE, and each of its children is a single extension.
            Asn1Node crlExtensionsSeqNode = tbsCertListcrlExtensionsNode.GetDescendantNodeByPath("/0");

            for (int i = 0; i < crlExtensionsSeqNode.ChildNodeCount; i++)
            {
                Asn1Node crlExtensionNode = crlExtensionsSeqNode.GetChildNode(i);
                // The OID sits at /0 of each extension and is compared as trimmed dotted text.
                Asn1Node crlOidNode = crlExtensionNode.GetDescendantNodeByPath("/0");
                if (crlOidNode.Tag == 0x06)
                {
                    if (crlOidNode.GetDataStr(false).Trim() == "2.5.29.20")
                    {
                        Asn1Node crlNumberIntegerNode = crlExtensionNode.GetDescendantNodeByPath("/1/0");
                        // If the node at that path is not an INTEGER, CRLNumber stays null.
                        if (crlNumberIntegerNode.Tag == 0x02)
                        {
                            TbsCertList.CRLNumber = Asn1Util.BytesToLong(crlNumberIntegerNode.Data).ToString();
                        }
                    }
                    else if (crlOidNode.GetDataStr(false).Trim() == "2.5.29.35")
                    {
                        Asn1Node authorityKeyIdNode = crlExtensionNode.GetDescendantNodeByPath("/1/0");
                        for (int l = 0; l < authorityKeyIdNode.ChildNodeCount; l++)
                        {
                            Asn1Node authorityKeyIdChildNode = authorityKeyIdNode.GetChildNode(l);
                            // Field [0] (0x80) carries the key identifier as trimmed text; a
                            // repeat would overwrite it.
                            if (authorityKeyIdChildNode.Tag == 0x80)
                            {
                                if (TbsCertList.AuthorityKeyIdentifier == null)
                                    TbsCertList.AuthorityKeyIdentifier = new AuthorityKeyIdentifier();

                                TbsCertList.AuthorityKeyIdentifier.KeyIdentifier = authorityKeyIdChildNode.GetDataStr(false).Trim();
                            }
                            else if (authorityKeyIdChildNode.Tag == 0xa1)
                            {
                                // Field [1] (0xa1) carries issuer names. The nested GeneralName
                                // and an empty Dn array are created on first use so that names can
                                // be appended to them.
                                if (TbsCertList.AuthorityKeyIdentifier == null)
                                    TbsCertList.AuthorityKeyIdentifier = new AuthorityKeyIdentifier();
                                if (TbsCertList.AuthorityKeyIdentifier.AuthorityCertIssuer == null)
                                    TbsCertList.AuthorityKeyIdentifier.AuthorityCertIssuer = new GeneralName();
                                if (TbsCertList.AuthorityKeyIdentifier.AuthorityCertIssuer.DirectoryName == null)
                                    TbsCertList.AuthorityKeyIdentifier.AuthorityCertIssuer.DirectoryName = new Dn[0];

                                Dn[] dns = TbsCertList.AuthorityKeyIdentifier.AuthorityCertIssuer.DirectoryName;
                                // The array grows by one for each child, and each child's /0 node
                                // is parsed as a Dn. Example: an array already holding one name
                                // and a field with two children ends with length 3, with the new
                                // names at indexes 1 and 2.
                                for (int m = 0; m < authorityKeyIdChildNode.ChildNodeCount; m++)
                                {
                                    Array.Resize<Dn>(ref dns, dns.Length + 1);
                                    Dn dn = new Dn(authorityKeyIdChildNode.GetChildNode(m).GetDescendantNodeByPath("/0"));
                                    dns[dns.Length - 1] = dn;
                                }

                                // Array.Resize allocates a new array, so the grown local has to be
                                // stored back or the added names would be lost.
                                TbsCertList.AuthorityKeyIdentifier.AuthorityCertIssuer.DirectoryName = dns;
                            }
                            else if (authorityKeyIdChildNode.Tag == 0x82)
                            {
                                if (TbsCertList.AuthorityKeyIdentifier == null)
                                    TbsCertList.AuthorityKeyIdentifier = new AuthorityKeyIdentifier();

                                // Field [2] (0x82) carries the issuer's serial number as trimmed
                                // text.
                                TbsCertList.AuthorityKeyIdentifier.AuthorityCertSerialNumber = authorityKeyIdChildNode.GetDataStr(false).Trim();
                            }
                        }
                    }
                    else if (crlOidNode.GetDataStr(false).Trim() == "2.5.29.28")
                    {
                        if (TbsCertList.IssuingDistributionPoint == null)
                            TbsCertList.IssuingDistributionPoint = new IssuingDistributionPoint();

                        // Only OCTET STRING (0x04) children of the extension are examined, and
                        // within them only SEQUENCE children. Nothing is read unless that OCTET
                        // STRING node exposes child nodes.
                        for (int k = 0; k < crlExtensionNode.ChildNodeCount; k++)
                        {
                            Asn1Node child = crlExtensionNode.GetChildNode(k);

                            if (child.Tag == 0x04)
                            {
                                for (int l = 0; l < child.ChildNodeCount; l++)
                                {
                                    Asn1Node asn1Child = child.GetChildNode(l);


                                    if (asn1Child.Tag == 0x30)
                                    {

                                        for (int m = 0; m < asn1Child.ChildNodeCount; m++)
                                        {
                                            Asn1Node asn1SecondChild = asn1Child.GetChildNode(m);

                                            // Field [0] (0xa0) is the distribution point. Inside
                                            // it, a nested [0] holds the full name, whose [6]
                                            // (0x86) entries are URI strings.
                                            if (asn1SecondChild.Tag == 0xa0)
                                            {
                                                for (int n = 0; n < asn1SecondChild.ChildNodeCount; n++)
                                                {
                                                    if (asn1SecondChild.GetChildNode(n).Tag == 0xa0)
                                                    {
                                                        Asn1Node thirdChild = asn1SecondChild.GetChildNode(n);

                                                        // Entries with other tags inside the full name are
                                                        // skipped, so only URI names reach
                                                        // DistributionPoint.
                                                        for (int o = 0; o < thirdChild.ChildNodeCount; o++)
                                                        {

                                                            Asn1Node fourthChild = thirdChild.GetChildNode(o);

                                                            if (fourthChild.Tag == 0x86)
                                                            {
                                                                if (TbsCertList.IssuingDistributionPoint == null)
                                                                    TbsCertList.IssuingDistributionPoint = new IssuingDistributionPoint();
                                                                if (TbsCertList.IssuingDistributionPoint.DistributionPoint == null)
                                                                    TbsCertList.IssuingDistributionPoint.DistributionPoint = new List<string>();

                                                                // URIs are appended in the order they appear. The
                                                                // list is created with the first URI, so it stays
                                                                // null when the extension names none.
                                                                TbsCertList.IssuingDistributionPoint.DistributionPoint.Add(fourthChild.GetDataStr(false).Trim());
                                                            }

                                                        }
                                                    }
                                                }
                                            }
                                            else if (asn1SecondChild.Tag == 0x81 && asn1SecondChild.Data[0] == 0xFF)//onlyContainsUserCerts
                                            {
                                                // Boolean flags are set only when the first content
                                                // byte is 0xFF, the DER encoding of TRUE. A flag
                                                // that is absent or encoded as FALSE keeps its
                                                // default of false.
                                                TbsCertList.IssuingDistributionPoint.onlyContainsUserCerts = true;
                                            }
                                            else if (asn1SecondChild.Tag == 0x82 && asn1SecondChild.Data[0] == 0xFF)//onlyContainsCACerts
                                            {
                                                TbsCertList.IssuingDistributionPoint.onlyContainsCACerts = true;
                                            }
                                            else if (asn1SecondChild.Tag == 0x83 && asn1SecondChild.Data[0] == 0xFF)//onlyContainsCACerts
                                            {
                                                TbsCertList.IssuingDistributionPoint.onlyContainsCACerts = true;
                                            }
                                            else if (asn1SecondChild.Tag == 0x83)//onlySomeReasons
                                            {
                                                // This branch is reached for tag 0x83 when the first
                                                // byte is not 0xFF. The bytes become a number that
                                                // is cast straight to EnumReasonCode, so a value
                                                // with no matching member is kept as the raw number.
                                                int reasonIntValue = System.Convert.ToInt32(Asn1Util.BytesToLong(asn1SecondChild.Data).ToString());
                                                TbsCertList.IssuingDistributionPoint.onlySomeReasons = (EnumReasonCode)reasonIntValue;
                                            }
                                            else if (asn1SecondChild.Tag == 0x84 && asn1SecondChild.Data[0] == 0xFF)//indirectCRL
                                            {
                                                TbsCertList.IssuingDistributionPoint.indirectCRL = true;
                                            }
                                            else if (asn1SecondChild.Tag == 0x85 && asn1SecondChild.Data[0] == 0xFF)//onlyContainsAttributeCerts
                                            {
                                                TbsCertList.IssuingDistributionPoint.onlyContainsAttributeCerts = true;
                                            }

                                        }
                                    }

                                }
                            }
                        }
                    }
                    else if (crlOidNode.GetDataStr(false).Trim() == "2.5.29.18")// obsoleto
                    {
                        // For these three extension OIDs the matching property is set to null and
                        // the extension's contents are not read.
                        TbsCertList.IssuerAlternativeNames = null;
                    }
                    else if (crlOidNode.GetDataStr(false).Trim() == "2.5.29.27")// obsoleto
                    {
                        TbsCertList.DeltaCRLIndicator = null;
                    }
                    else if (crlOidNode.GetDataStr(false).Trim() == "2.5.29.46")// obsoleto
                    {
                        TbsCertList.FreshestCRL = null;
                    }
                }
            }
        }

        /// <summary>
        /// esta revocado
        /// </summary>
        /// <param name="CertificateSerialNumber">Certificado</param>
        /// <returns>Posición del certificado en la lista de revocados, o -1 si no está revocado</returns>
        public int IsRevocated(string CertificateSerialNumber)
        {
            // Returns the index of the first revoked entry whose serial number matches, or -1. A
            // CRL with no revoked list, or with a revoked list holding no entries, leaves
            // RevokedCertificates or Certificates null, and both cases give -1.
            if (TbsCertList.RevokedCertificates != null)
            {
                if (TbsCertList.RevokedCertificates.Certificates != null)
                {
                    if (TbsCertList.RevokedCertificates.Certificates.Length > 0)
                    {
                        for (int i = 0; i < TbsCertList.RevokedCertificates.Certificates.Length; i++)
                        {
                            // Both sides are upper-cased and stripped of spaces before comparing,
                            // so "0a 1b" matches "0A1B". The argument must not be null once any
                            // entry exists. Because the loop returns at the first hit, a
                            // duplicated serial reports the lower index.
                            if (TbsCertList.RevokedCertificates.Certificates[i].CertificateSerialNumber.ToUpper().Replace(" ", "") == CertificateSerialNumber.ToUpper().Replace(" ", ""))
                                return i;
                        }
                    }
                }
            }

            // Also the result when entries exist but none of them matches.
            return -1;
        }


        /// <summary>
        /// Elementos de la Lista de revocación
        /// </summary>
        public class TBSCertList
        {
            /// <summary>
            /// Version de CRL
            /// </summary>
            public string Version { get; set; }
            /// <summary>
            /// Firma
            /// </summary>
            public ObjectIdentifier Signature { get; set; }
            /// <summary>
            /// Emisor
            /// </summary>
            public Dn Issuer { get; set; }
            /// <summary>
            /// Fecha de Emision
            /// </summary>
            public DateTime ThisUpdate { get; set; }
            /// <summary>
            /// Fecha de Expiracion
            /// </summary>
            public DateTime NextUpdate { get; set; }
            /// <summary>
            /// Lista de Certificados revocados
            /// </summary>
            public RevokedCertificates RevokedCertificates { get; set; }
            /// <summary>
            /// Identificador de clave emisora
            /// </summary>
            public AuthorityKeyIdentifier AuthorityKeyIdentifier { get; set; }

            //OID: 2.5.29.18, obsoleto pasara a ser critica
            /// <summary>
            /// obsoleto (Alternativas de CA emisor)
            /// </summary>
            public GeneralName IssuerAlternativeNames { get; set; }

            /// <summary>
            /// OID: 2.5.29.20
            /// </summary>
            public string CRLNumber { get; set; }

            //OID: 2.5.29.27, obsoleto pasara a ser critica
            /// <summary>
            /// obsoleto
            /// </summary>
            public string DeltaCRLIndicator { get; set; }

            /// <summary>
            /// OID: 2.5.29.28
            /// </summary>
            public IssuingDistributionPoint IssuingDistributionPoint { get; set; }

            //OID: 2.5.29.46, obsoleto
            /// <summary>
            /// obsoleto
            /// </summary>
            public string FreshestCRL { get; set; }
        }

        /// <summary>
        /// OID: 2.5.29.28
        /// </summary>
        public class IssuingDistributionPoint
        {
            /// <summary>
            /// Directorio de acceso a 'lógica de distribución de CRL'
            /// </summary>
            public List<string> DistributionPoint { get; set; }

            /// <summary>
            /// Obsoleto
            /// </summary>
            public bool onlyContainsUserCerts { get; set; }

            /// <summary>
            /// Obsoleto
            /// </summary>
            public bool onlyContainsCACerts { get; set; }

            /// <summary>
            /// Obsoleto
            /// </summary>
            public EnumReasonCode onlySomeReasons { get; set; }

            /// <summary>
            /// Obsoleto
            /// </summary>
            public bool indirectCRL { get; set; }

            /// <summary>
            /// Obsoleto
            /// </summary>
            public bool onlyContainsAttributeCerts { get; set; }
        }

        /// <summary>
        /// Lista de certificados revocados
        /// </summary>
        public class RevokedCertificates
        {
            /// <summary>
            /// Constructor
            /// </summary>
            public RevokedCertificates()
            {
            }

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="asn1RevokedCertificates"></param>
            public RevokedCertificates(Asn1Node asn1RevokedCertificates)
                : this()
            {
                // Parsing happens in the constructor, so Certificates is filled as soon as the
                // object exists.
                this.Load(asn1RevokedCertificates);
            }

            /// <summary>
            /// Certificados
            /// </summary>
            public RevokedCertificate[] Certificates { get; set; }

            /// <summary>
            /// Cargar la lista de certificados revocados
            /// </summary>
            /// <param name="asn1RevokedCertificates"></param>
            public void Load(Asn1Node asn1RevokedCertificates)
            {
                // With no children, Certificates stays null rather than becoming an empty array;
                // IsRevocated treats the two cases the same way.
                if (asn1RevokedCertificates.ChildNodeCount > 0)
                {
                    // The array is sized once to the child count, so index i matches the entry's
                    // position in the CRL, which is the value IsRevocated returns.
                    Certificates = new RevokedCertificate[asn1RevokedCertificates.ChildNodeCount];

                    for (int i = 0; i < asn1RevokedCertificates.ChildNodeCount; i++)
                    {
                        Asn1Node revokedCertificateNode = asn1RevokedCertificates.GetChildNode(i);

                        Certificates[i] = new RevokedCertificate();
                        // Each entry holds the serial number at /0 and the revocation date at /1.
                        // The serial is kept as trimmed text, and IsRevocated normalizes it only
                        // when comparing.
                        Certificates[i].CertificateSerialNumber = revokedCertificateNode.GetDescendantNodeByPath("/0").GetDataStr(false).Trim();
                        Certificates[i].RevocationDate = AuxFunctions.DateTimeFromString(revokedCertificateNode.GetDescendantNodeByPath("/1").GetDataStr(false).Trim());

                        // The entry extensions at /2 are optional. Without them, ReasonCode stays
                        // unspecified, HoldInstructionCode stays holdinstruction_none (both zero)
                        // and InvalidityDate stays DateTime.MinValue.
                        Asn1Node crlEntryExtensionsNode = revokedCertificateNode.GetDescendantNodeByPath("/2");
                        if (crlEntryExtensionsNode != null)
                        {
                            for (int j = 0; j < crlEntryExtensionsNode.ChildNodeCount; j++)
                            {
                                Asn1Node crlEntryExtensionNode = crlEntryExtensionsNode.GetChildNode(j);
                                // Only SEQUENCE children count as extensions; each one is matched
                                // on the OID at /0 and its value is read from /1/0.
                                if (crlEntryExtensionNode.Tag == 0x30)
                                {
                                    if (crlEntryExtensionNode.GetDescendantNodeByPath("/0").GetDataStr(false).Trim() == "2.5.29.21")
                                    {
                                        // The reason bytes go to a long, then to decimal text,
                                        // then to an int, then through a cast. Example: a code of
                                        // 1 becomes keyCompromise, while an unlisted code such as
                                        // 7 stays the raw value 7.
                                        int reasonIntValue = System.Convert.ToInt32(Asn1Util.BytesToLong((crlEntryExtensionNode.GetDescendantNodeByPath("/1/0")).Data).ToString());
                                        Certificates[i].ReasonCode = (EnumReasonCode)reasonIntValue;
                                    }
                                    else if (crlEntryExtensionNode.GetDescendantNodeByPath("/0").GetDataStr(false).Trim() == "2.5.29.24")
                                    {
                                        // The invalidity time is converted with the same
                                        // AuxFunctions helper that reads the revocation date.
                                        Certificates[i].InvalidityDate = AuxFunctions.DateTimeFromString(crlEntryExtensionNode.GetDescendantNodeByPath("/1/0").GetDataStr(true).Trim());
                                    }
                                    else if (crlEntryExtensionNode.GetDescendantNodeByPath("/0").GetDataStr(false).Trim() == "1.2.840.10040.2.1")
                                    {
                                        // The three hold-instruction OIDs map directly to enum
                                        // members, and the extension's value is not read. If
                                        // several appear, the last one wins.
                                        Certificates[i].HoldInstructionCode = EnumHoldInstructionCode.holdinstruction_none;
                                    }
                                    else if (crlEntryExtensionNode.GetDescendantNodeByPath("/0").GetDataStr(false).Trim() == "1.2.840.10040.2.2")
                                    {
                                        Certificates[i].HoldInstructionCode = EnumHoldInstructionCode.holdinstruction_callissuer;
                                    }
                                    else if (crlEntryExtensionNode.GetDescendantNodeByPath("/0").GetDataStr(false).Trim() == "1.2.840.10040.2.3")
                                    {
                                        Certificates[i].HoldInstructionCode = EnumHoldInstructionCode.holdinstruction_reject;
                                    }
                                    // These three fields are reset to null after every entry
                                    // extension, whatever its OID.
                                    Certificates[i].BasicPathValidation = null;
                                    Certificates[i].CertificateIssuer = null;
                                    Certificates[i].CertificationPathValidation = null;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Identificador de clave emisora
        /// </summary>
        public class AuthorityKeyIdentifier
        {
            // OID: 2.5.29.35
            /// <summary>
            /// Identificador del emisor
            /// </summary>
            public string KeyIdentifier { get; set; }

            // Obsoleto
            /// <summary>
            /// Identificador del emisor de la CA
            /// </summary>
            public GeneralName AuthorityCertIssuer { get; set; }

            // Obsoleto
            /// <summary>
            /// Identificador del número de serie de la CA
            /// </summary>
            public string AuthorityCertSerialNumber { get; set; }
        }

        /// <summary>
        /// Alternativas de CA emisor
        /// </summary>
        public class GeneralName
        {

            /// <summary>
            /// Otro nombre
            /// </summary>
            public string OtherName { get; set; }
            /// <summary>
            /// Nombre rfc822
            /// </summary>
            public string Rfc822Name { get; set; }
            /// <summary>
            /// Nombre DNS del CA emisor
            /// </summary>
            public string DNSName { get; set; }
            /// <summary>
            /// Dirección X400 
            /// </summary>
            public string X400Address { get; set; }
            /// <summary>
            /// Identificador del emisor en nuestro caso, empleado Publico
            /// </summary>
            public Dn[] DirectoryName { get; set; }
            /// <summary>
            /// Identificador del emisor
            /// </summary>
            public string EdiPartyName { get; set; }
            /// <summary>
            /// Identificador del emisor
            /// </summary>
            public string UniformResourceIdentifier { get; set; }
            /// <summary>
            ///  Identificador del emisor
            /// </summary>
            public string IPAddress { get; set; }
            /// <summary>
            /// Identificador del emisor
            /// </summary>
            public string RegisteredID { get; set; }
        }

        /// <summary>
        /// Certificado revocado
        /// </summary>
        public class RevokedCertificate
        {
            /// <summary>
            /// Numero de cetificado revocado
            /// </summary>
            public string CertificateSerialNumber { get; set; }

            /// <summary>
            /// Fecha de revocación
            /// </summary>
            public DateTime RevocationDate { get; set; }

            /// <summary>
            /// Motivo de la revocación
            /// </summary>
            public EnumReasonCode ReasonCode { get; set; }

            /// <summary>
            /// Código de instrucción de revocación
            /// </summary>
            public EnumHoldInstructionCode HoldInstructionCode { get; set; }

            /// <summary>
            /// Información de la invalidación
            /// </summary>
            public DateTime InvalidityDate { get; set; }

            /// <summary>
            /// Certificador
            /// </summary>
            public string CertificateIssuer { get; set; }

            /// <summary>
            /// RevokedCertificates.Load only ever assigns this null, once for each entry extension.
            /// </summary>
            public string CertificationPathValidation { get; set; }

            public string BasicPathValidation { get; set; }
        }

        /// <summary>
        /// Emisor
        /// </summary>
        public class Dn
        {
            /// <summary>
            /// Paìs
            /// </summary>
            public List<string> CountryName { get; set; }
            /// <summary>
            /// Provincia
            /// </summary>
            public List<string> StateOrProvinceName { get; set; }
            /// <summary>
            /// Localidad
            /// </summary>
            public List<string> LocalityName { get; set; }
            /// <summary>
            /// Organización
            /// </summary>
            public List<string> OrganizationName { get; set; }
            /// <summary>
            /// Nombre Comun
            /// </summary>
            public List<string> CommonName { get; set; }
            /// <summary>
            /// Unidad Organizativa
            /// </summary>
            public List<string> OrganizationalUnitName { get; set; }
            /// <summary>
            /// Dirección 
            /// </summary>
            public List<string> StreetAddress { get; set; }
            /// <summary>
            /// Filled from attribute 0.9.2342.19200300.100.1.25 and written as DC in
            /// DistinguishedName.
            /// </summary>
            public List<string> DomainComponent { get; set; }
            /// <summary>
            /// OID 1.3.18.0.2.4.501 (Prestador Privado Puesto Público), OID 1.3.18.0.2.6.122 (Prestador Público)
            /// </summary>
            public List<string> Userid { get; set; }
            /// <summary>
            /// Email
            /// </summary>
            public List<string> EmailAddress { get; set; }
            /// <summary>
            /// Número de Serie
            /// </summary>
            public List<string> SerialNumber { get; set; }

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="asn1Issuer"></param>
            public Dn(Asn1Node asn1Issuer)
                : this()
            {
                // Chaining to this() creates every list first, because Load appends to them
                // without null checks.
                this.Load(asn1Issuer);
            }

            string distinguishedName = string.Empty;

            /// <summary>
            /// Constructor
            /// </summary>
            public Dn()
            {
                // Every list starts empty, never null, so FormatDistinguishedName and Load can use
                // Count and Add directly.
                CountryName = new List<string>();
                StateOrProvinceName = new List<string>();
                LocalityName = new List<string>();
                OrganizationName = new List<string>();
                CommonName = new List<string>();
                OrganizationalUnitName = new List<string>();
                StreetAddress = new List<string>();
                DomainComponent = new List<string>();
                Userid = new List<string>();
                EmailAddress = new List<string>();
                SerialNumber = new List<string>();
            }

            /// <summary>
            /// Rebuilt from the lists on every read, so it always reflects the values currently
            /// held in them.
            /// </summary>
            public string DistinguishedName
            {
                get { return FormatDistinguishedName(); }
                set { this.distinguishedName = value; }
            }

            /// <summary>
            /// Builds the text in a fixed attribute order (CN, UID, DC, OU, O, SERIALNUMBER,
            /// STREET, L, E, ST, C), not in the order the attributes appeared in the name. Each
            /// value is written as "KEY = value" and the values are joined with ", ". Example:
            /// CommonName ["Root CA"], OrganizationName ["Example Org"] and CountryName ["ES"] give
            /// "CN = Root CA, O = Example Org, C = ES". If all lists are empty, the result is an
            /// empty string.
            /// </summary>
            string FormatDistinguishedName()
            {
                string distinguishedName = string.Empty;
                // A separator is added before a group only if earlier groups wrote something, and
                // inside a group only between values, so no leading or doubled commas appear.
                if (CommonName.Count > 0) //2.5.4.3
                {
                    if (!string.IsNullOrEmpty(distinguishedName)) { distinguishedName += ", "; }
                    for (int i = 0; i < CommonName.Count; i++)
                    {
                        if (i > 0) { distinguishedName += ", "; }
                        distinguishedName += string.Format("CN = {0}", CommonName[i]);
                    }
                }
                // Values from both user-id OIDs share this list and are all written as UID.
                if (Userid.Count > 0) //1.3.18.0.2.4.501, 1.3.18.0.2.6.122
                {
                    if (!string.IsNullOrEmpty(distinguishedName)) { distinguishedName += ", "; }
                    for (int i = 0; i < Userid.Count; i++)
                    {
                        if (i > 0) { distinguishedName += ", "; }
                        distinguishedName += string.Format("UID = {0}", Userid[i]);
                    }
                }
                if (DomainComponent.Count > 0)	//OID 0.9.2342.19200300.100.1.25++
                {
                    if (!string.IsNullOrEmpty(distinguishedName)) { distinguishedName += ", "; }
                    for (int i = 0; i < DomainComponent.Count; i++)
                    {
                        if (i > 0) { distinguishedName += ", "; }
                        distinguishedName += string.Format("DC = {0}", DomainComponent[i]);
                    }
                }
                if (OrganizationalUnitName.Count > 0)//2.5.4.11
                {
                    if (!string.IsNullOrEmpty(distinguishedName)) { distinguishedName += ", "; }
                    for (int i = 0; i < OrganizationalUnitName.Count; i++)
                    {
                        if (i > 0) { distinguishedName += ", "; }
                        distinguishedName += string.Format("OU = {0}", OrganizationalUnitName[i]);
                    }
                }
                if (OrganizationName.Count > 0)//2.5.4.10
                {
                    if (!string.IsNullOrEmpty(distinguishedName)) { distinguishedName += ", "; }
                    for (int i = 0; i < OrganizationName.Count; i++)
                    {
                        if (i > 0) { distinguishedName += ", "; }
                        distinguishedName += string.Format("O = {0}", OrganizationName[i]);
                    }
                }

                // Repeated values of one attribute, such as two serial numbers, stay in the order
                // Load appended them.
                if (SerialNumber.Count > 0) //2.5.4.5
                {
                    if (!string.IsNullOrEmpty(distinguishedName)) { distinguishedName += ", "; }
                    for (int i = 0; i < SerialNumber.Count; i++)
                    {
                        if (i > 0) { distinguishedName += ", "; }
                        distinguishedName += string.Format("SERIALNUMBER = {0}", SerialNumber[i]);
                    }
                }
                if (StreetAddress.Count > 0) //2.5.4.9
                {
                    if (!string.IsNullOrEmpty(distinguishedName)) { distinguishedName += ", "; }
                    for (int i = 0; i < StreetAddress.Count; i++)
                    {
                        if (i > 0) { distinguishedName += ", "; }
                        distinguishedName += string.Format("STREET = {0}", StreetAddress[i]);
                    }
                }
                if (LocalityName.Count > 0)
                {
                    if (!string.IsNullOrEmpty(distinguishedName)) { distinguishedName += ", "; }
                    for (int i = 0; i < LocalityName.Count; i++)
                    {
                        if (i > 0) { distinguishedName += ", "; }
                        distinguishedName += string.Format("L = {0}", LocalityName[i]);
                    }
                }
                if (EmailAddress.Count > 0)
                {
                    if (!string.IsNullOrEmpty(distinguishedName)) { distinguishedName += ", "; }
                    for (int i = 0; i < EmailAddress.Count; i++)
                    {
                        if (i > 0) { distinguishedName += ", "; }
                        distinguishedName += string.Format("E = {0}", EmailAddress[i]);
                    }
                }
                if (StateOrProvinceName.Count > 0)
                {
                    if (!string.IsNullOrEmpty(distinguishedName)) { distinguishedName += ", "; }
                    for (int i = 0; i < StateOrProvinceName.Count; i++)
                    {
                        if (i > 0) { distinguishedName += ", "; }
                        distinguishedName += string.Format("ST = {0}", StateOrProvinceName[i]);
                    }
                }
                if (CountryName.Count > 0)
                {
                    if (!string.IsNullOrEmpty(distinguishedName)) { distinguishedName += ", "; }
                    for (int i = 0; i < CountryName.Count; i++)
                    {
                        if (i > 0) { distinguishedName += ", "; }

                        distinguishedName += string.Format("C = {0}", CountryName[i]);
                    }

                }

                // Separators are written without escaping, so a value that itself contains ", "
                // cannot be told apart from a separator in this text.
                return distinguishedName;
            }

            /// <summary>
            /// Each child of the name is one attribute set, and only its first attribute (/0) is
            /// read: the OID at /0/0 and the value at /0/1. Values are appended, so repeated
            /// attributes keep their order and a second call adds to the values already held.
            /// Attributes with an OID not listed here are skipped.
            /// </summary>
            public void Load(Asn1Node asn1Issuer)
            {
                if (asn1Issuer.ChildNodeCount > 0)
                {
                    for (int i = 0; i < asn1Issuer.ChildNodeCount; i++)
                    {
                        Asn1Node issuerNode = asn1Issuer.GetChildNode(i);
                        // The OID is compared as trimmed dotted text against the literals below.
                        string attributeOid = issuerNode.GetDescendantNodeByPath("/0/0").GetDataStr(false).Trim();

                        if (attributeOid == "2.5.4.6")
                        {
                            CountryName.Add(issuerNode.GetDescendantNodeByPath("/0/1").GetDataStr(false).Trim());
                        }
                        else if (attributeOid == "2.5.4.8")
                        {
                            StateOrProvinceName.Add(issuerNode.GetDescendantNodeByPath("/0/1").GetDataStr(false).Trim());
                        }
                        else if (attributeOid == "2.5.4.7")
                        {
                            LocalityName.Add(issuerNode.GetDescendantNodeByPath("/0/1").GetDataStr(false).Trim());
                        }
                        else if (attributeOid == "2.5.4.10")
                        {
                            OrganizationName.Add(issuerNode.GetDescendantNodeByPath("/0/1").GetDataStr(false).Trim());
                        }
                        else if (attributeOid == "2.5.4.3")
                        {
                            CommonName.Add(issuerNode.GetDescendantNodeByPath("/0/1").GetDataStr(false).Trim());
                        }
                        else if (attributeOid == "2.5.4.11")
                        {
                            OrganizationalUnitName.Add(issuerNode.GetDescendantNodeByPath("/0/1").GetDataStr(false).Trim());
                        }
                        else if (attributeOid == "2.5.4.9")
                        {
                            StreetAddress.Add(issuerNode.GetDescendantNodeByPath("/0/1").GetDataStr(false).Trim());
                        }
                        else if (attributeOid == "0.9.2342.19200300.100.1.25")
                        {
                            DomainComponent.Add(issuerNode.GetDescendantNodeByPath("/0/1").GetDataStr(false).Trim());
                        }
                        else if (attributeOid == "1.3.18.0.2.4.501")
                        {

                            // Both user-id OIDs feed Userid, so their values cannot be told apart
                            // afterwards.
                            Userid.Add(issuerNode.GetDescendantNodeByPath("/0/1").GetDataStr(false).Trim());

                        }
                        else if (attributeOid == "1.3.18.0.2.6.122")
                        {
                            Userid.Add(issuerNode.GetDescendantNodeByPath("/0/1").GetDataStr(false).Trim());
                        }
                        else if (attributeOid == "1.2.840.113549.1.9.1")
                        {
                            EmailAddress.Add(issuerNode.GetDescendantNodeByPath("/0/1").GetDataStr(false).Trim());
                        }
                        else if (attributeOid == "2.5.4.5")
                        {
                            SerialNumber.Add(issuerNode.GetDescendantNodeByPath("/0/1").GetDataStr(false).Trim());
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Codigo de instrucción de revocación
        /// </summary>
        public enum EnumHoldInstructionCode
        {
            /// <summary>
            /// RevokedCertificates.Load sets this from the hold-instruction OID of an entry
            /// extension; holdinstruction_none, being zero, is also the value when no such
            /// extension is present.
            /// </summary>
            holdinstruction_none = 0,
            holdinstruction_callissuer = 1,
            holdinstruction_reject = 2
        }

        /// <summary>
        /// Codigo por el que se ha revocado un certificado
        /// </summary>
        public enum EnumReasonCode
        {
            /// <summary>
            /// Values are the integers read from reason-code data and cast directly. The cast does
            /// not check membership, so 7, which has no member here, is kept as the bare number.
            /// </summary>
            unspecified = 0x0,
            keyCompromise = 0x1,
            cACompromise = 0x2,
            affiliationChanged = 0x3,
            superseded = 0x4,
            cessationOfOperation = 0x5,
            certificateHold = 0x6,
            /// <summary>
            /// A revoked entry with no reason extension reads as unspecified, because that member
            /// is the enum's zero default.
            /// </summary>
            removeFromCRL = 0x8,
            privilegeWithdrawn = 0x9,
            aACompromise = 0xa
        }

    }
}
