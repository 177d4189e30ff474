using com.renterix.security.Properties;
using com.renterix.security.asn1processor;
using System;


namespace com.renterix.security
{
    /// <summary>
    /// Reads timestamp token fields from the pkcs7 object loaded by the base class. Every getter
    /// casts pkcs7 to TimeStampToken, so LoadPKCS7 must be the method that fills it.
    /// </summary>
    public class ASN1TimeStampTokenImp : ASN1PKCS7Imp
    {
        /// <summary>
        /// Obtiene el OID de TimeStampToken
        /// </summary>
        /// <returns>OID de TimeStampToken o vacío si ha ocurrido algún error</returns>
        public string GetOIDIdentifier()
        {
            // IsDecode guards against reading before a successful decode. The current method is
            // passed in for its log entry.
            if (IsDecode(pkcs7, System.Reflection.MethodBase.GetCurrentMethod()))
            {
                // Identifier is optional in the parsed token, so test it before dereferencing.
                if (((TimeStampToken)pkcs7).Identifier != null)
                {
                    return ((TimeStampToken)pkcs7).Identifier.Oid;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Obtiene el nombre descriptivo del OID de TimeStampToken
        /// </summary>
        /// <returns>Nombre descriptivo del OID o vacío si ha ocurrido algún error</returns>
        public string GetOIDNameIdentifier()
        {
            if (IsDecode(pkcs7, System.Reflection.MethodBase.GetCurrentMethod()))
            {
                // Same null guard as in GetOIDIdentifier.
                if (((TimeStampToken)pkcs7).Identifier != null)
                {
                    return ((TimeStampToken)pkcs7).Identifier.Name;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Obtiene la versión de TimeStampToken
        /// </summary>
        /// <returns>Versión de TimeStampToken o -1 si ha ocurrido algún error</returns>
        public int GetVersion()
        {
            if (IsDecode(pkcs7, System.Reflection.MethodBase.GetCurrentMethod()))
            {
                // Version is returned as parsed, with no range check.
                return ((TimeStampToken)pkcs7).Version;
            }
            return -1;
        }

        /// <summary>
        /// Obtiene la política de seguridad TimeStampToken
        /// </summary>
        /// <returns>Política de seguridad de TimeStampToken o vacío si ha ocurrido algún error</returns>
        public string GetPolicy()
        {
            if (IsDecode(pkcs7, System.Reflection.MethodBase.GetCurrentMethod()))
            {
                // Returned as is, so this can be null if the token carries no policy.
                return ((TimeStampToken)pkcs7).Policy;
            }
            return string.Empty;
        }

        /// <summary>
        /// Obtiene algoritmo de la función resumen de TimeStampToken
        /// </summary>
        /// <returns>Nombre descriptivo de la función resumen o vacío si ha ocurrido algún error </returns>
        public string GethashAlgorithm()
        {
            if (IsDecode(pkcs7, System.Reflection.MethodBase.GetCurrentMethod()))
            {
                // MessageImprint may be absent; the check avoids a null dereference.
                if (((TimeStampToken)pkcs7).MessageImprint != null)
                {
                    return ((TimeStampToken)pkcs7).MessageImprint.HashAlgorithm;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Obtiene el valor en hexadecimal de la función resumen de TimeStampToken
        /// </summary>
        /// <returns>Valor en hexadecimal del mensaje cifrado o vacío si ha ocurrido algún error</returns>
        public string GethashedMessage()
        {
            if (IsDecode(pkcs7, System.Reflection.MethodBase.GetCurrentMethod()))
            {
                // Same guard as in GethashAlgorithm.
                if (((TimeStampToken)pkcs7).MessageImprint != null)
                {
                    return ((TimeStampToken)pkcs7).MessageImprint.HashedMessage;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Obtiene el número de serie de TimeStampToken
        /// </summary>
        /// <returns>Número de serie o vacío si ha ocurrido algún error</returns>
        public string GetSerialNumber()
        {
            if (IsDecode(pkcs7, System.Reflection.MethodBase.GetCurrentMethod()))
            {
                // Returned as parsed from the token.
                return ((TimeStampToken)pkcs7).SerialNumber;
            }
            return string.Empty;
        }

        /// <summary>
        /// Obtiene la fecha de generación de TimeStampToken
        /// </summary>
        /// <returns>Fecha de generación o vacío si ha ocurrido algún error</returns>
        public string GetGenTime()
        {
            if (IsDecode(pkcs7, System.Reflection.MethodBase.GetCurrentMethod()))
            {
                // Returned in the token's own string form.
                return ((TimeStampToken)pkcs7).GenTime;
            }
            return string.Empty;
        }

        /// <summary>
        /// Obtiene la precisión de la marca de tiempo de TimeStampToken
        /// </summary>
        /// <returns>Precisión de la marca de tiempo o vacío si ha ocurrido algún error</returns>
        public string GetAccuracy()
        {
            if (IsDecode(pkcs7, System.Reflection.MethodBase.GetCurrentMethod()))
            {
                // Accuracy is optional; without it the result is empty, not zero.
                if (((TimeStampToken)pkcs7).Accuracy != null)
                {
                    // Joins the three parts with dots, with no zero padding. For example, 1 s, 5
                    // ms and 0 µs gives "1.5.0", so the millis and micros parts are not decimal
                    // fractions.
                    return ((TimeStampToken)pkcs7).Accuracy.Seconds.ToString() + "." + ((TimeStampToken)pkcs7).Accuracy.Millis.ToString() + "." + ((TimeStampToken)pkcs7).Accuracy.Micros.ToString();
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Obtiene el orden de la marca de tiempo de TimeStampToken
        /// </summary>
        /// <returns>Indicador de la marca de tiempo, -1 si ha ocurrido algún error</returns>
        public int GetOrdering()
        {
            if (IsDecode(pkcs7, System.Reflection.MethodBase.GetCurrentMethod()))
            {
                // Maps the boolean to 0 or 1 so that -1 stays free as the error marker.
                if (((TimeStampToken)pkcs7).Ordering == false)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            return -1;
        }

        /// <summary>
        /// Obtiene un valor aleatorio del TimeStampToken
        /// </summary>
        /// <returns>Número en formato string o vacío si ha ocurrido algún error</returns>
        public string GetNonce()
        {
            if (IsDecode(pkcs7, System.Reflection.MethodBase.GetCurrentMethod()))
            {
                // Nonce is converted with ToString, with no null check here.
                return ((TimeStampToken)pkcs7).Nonce.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Obtiene el emisor de la marca de tiempo de TimeStampToken
        /// </summary>
        /// <returns>Emisor de la marca o vacío si ha ocurrido algún error</returns>
        public string GetGeneralName()
        {
            if (IsDecode(pkcs7, System.Reflection.MethodBase.GetCurrentMethod()))
            {
                if (((TimeStampToken)pkcs7).Extensions != null)
                {

                    // Accumulates "name=value" pairs; the empty check below means the first pair
                    // gets no leading separator.
                    string ret = "";

                    for (int i = 0; i < ((TimeStampToken)pkcs7).Extensions.Length; i++)
                    {
                        // This test checks the string built so far, not the loop index. If the
                        // first pair renders as empty text, the next pair still gets no comma.
                        if (ret != string.Empty)
                        {
                            ret = ret + ", ";
                        }

                        // Each extension contributes its descriptive name and value as one pair.
                        ret = ret + ((TimeStampToken)pkcs7).Extensions[i].ExtnName + "=";
                        ret = ret + ((TimeStampToken)pkcs7).Extensions[i].ExtnValue;
                    }

                    return ret;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Obtiene el número de extensiones en TimeStampToken
        /// </summary>
        /// <returns>El número de extensiones o -1 si ha ocurrido algún error</returns>
        public int GetNumExts()
        {
            if (IsDecode(pkcs7, System.Reflection.MethodBase.GetCurrentMethod()))
            {
                if (((TimeStampToken)pkcs7).Extensions != null)
                {
                    // Extension count from the token.
                    return ((TimeStampToken)pkcs7).Extensions.Length;
                }
                // A decoded token with no extensions has none to count.
                return 0;
            }
            return -1;
        }

        /// <summary>
        /// Obtiene el OID de una extensión del TimeStampToken
        /// </summary>
        /// <param name="index">Índice de acceso a la información de las extensiones</param>
        /// <returns>OID de una accensión o vacío si ha ocurrido algún error</returns>
        public string GetExtOID(int index)
        {
            // The index check runs before IsDecode, so an out-of-range index returns empty without
            // touching the array.
            if (!VerifyIndexExtTst(index))
            {
                return string.Empty;
            }
            if (IsDecode(pkcs7, System.Reflection.MethodBase.GetCurrentMethod()))
            {
                // Safe to index here because VerifyIndexExtTst already confirmed bounds.
                return ((TimeStampToken)pkcs7).Extensions[index].ExtnID;
            }
            return string.Empty;
        }

        /// <summary>
        /// Obtiene el nombre descriptivo de una extensión del TimeStampToken
        /// </summary>
        /// <param name="index">Índice de acceso a la información de las extensiones</param>
        /// <returns>Nombre descriptivo de una accensión o vacío si ha ocurrido algún error</returns>
        public string GetExtName(int index)
        {
            // Same index check as GetExtOID.
            if (!VerifyIndexExtTst(index))
            {
                return string.Empty;
            }
            if (IsDecode(pkcs7, System.Reflection.MethodBase.GetCurrentMethod()))
            {
                return ((TimeStampToken)pkcs7).Extensions[index].ExtnName;
            }
            return string.Empty;
        }

        /// <summary>
        /// Obtiene si una extensión del TimeStampToken es crítica o no
        /// </summary>
        /// <param name="index">Índice de acceso a la información de las extensiones</param>
        /// <returns>0 si no es crítico, >0 si es crítico o -1 si ha ocurrido algún error</returns>
        public int GetExtCritical(int index)
        {
            // Returns -1 so that a bad index is not mistaken for "not critical".
            if (!VerifyIndexExtTst(index))
            {
                return -1;
            }
            if (IsDecode(pkcs7, System.Reflection.MethodBase.GetCurrentMethod()))
            {
                // Maps the flag to 0 or 1, keeping -1 for errors.
                if (((TimeStampToken)pkcs7).Extensions[index].Critical == false)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            return -1;
        }

        /// <summary>
        /// Obtiene el valor de una extensión del TimeStampToken
        /// </summary>
        /// <param name="index">Índice de acceso a la información de las extensiones</param>
        /// <returns>Valor en formato string de la extensión o vacío si ha ocurrido algún error</returns>
        public string GetExtValue(int index)
        {
            // Same index check as GetExtOID.
            if (!VerifyIndexExtTst(index))
            {
                return string.Empty;
            }
            if (IsDecode(pkcs7, System.Reflection.MethodBase.GetCurrentMethod()))
            {
                return ((TimeStampToken)pkcs7).Extensions[index].ExtnValue;
            }
            return string.Empty;
        }

        /// <summary>
        /// Carga los objetos necesarios para realizar la extracción de la información del objeto PKCS7 con una marca de tiempo válida (NO SE COMPRUEBA LA VALIDEZ DE MENSAJE_CIFRADO Y LA FIRMA)
        /// </summary>
        /// <returns>True si se han cargado los objetos correctamente, false en caso contrario</returns>
        protected override bool LoadPKCS7()
        {
            // Stays true unless an exception escapes the outer block.
            bool state = true;
            try
            {
                Asn1Node ain = new Asn1Node();
                // A LoadData failure skips both constructions and lands in the outer catch, so
                // state becomes false.
                ain.LoadData(binaryData);
                // The node-based constructor is tried first; any failure in it is swallowed so
                // that the raw-bytes constructor can be tried next.
                try
                {
                    pkcs7 = new TimeStampToken(ain);
                }
                catch
                {
                }
                // The fallback runs only if the first attempt left pkcs7 null. If pkcs7 held a
                // value before this call, the fallback is skipped even when the first constructor
                // failed.
                if (pkcs7 == null) { pkcs7 = new TimeStampToken(binaryData); } 
                // Success is logged once one of the two constructions returned without throwing.
                WriteEventLog(BaseImp.GetResult(Resources._120015), System.Reflection.MethodBase.GetCurrentMethod());
            }
            catch (Exception)
            {
                WriteEventLog(BaseImp.GetResult(Resources._120016), System.Reflection.MethodBase.GetCurrentMethod());
                state = false;
            }

            return state;
        }


        /// <summary>
        /// Verifica que el parámetro de posición de extensión es correcto
        /// </summary>
        /// <param name="index">Índice de posición de extensión</param>
        /// <returns>true si es correcto, false en caso contrario</returns>
        private bool VerifyIndexExtTst(int index)
        {
            if (pkcs7 == null || ((TimeStampToken)pkcs7).Extensions == null)
            {
                return false;
            }
            int numExtsTst = ((TimeStampToken)pkcs7).Extensions.Length;
            // Written as index + 1 against 1..count, which is equivalent to 0 <= index < count.
            // For example, with 3 extensions, indices 0 to 2 pass and 3 fails. If index is
            // int.MaxValue, index + 1 wraps to a negative number and is rejected.
            if (index + 1 < 1 || index + 1 > numExtsTst)
            {
                WriteEventLog(BaseImp.GetResult(String.Format(Resources._120006, index, numExtsTst)), System.Reflection.MethodBase.GetCurrentMethod());
                return false;
            }
            return true;
        }
    }
}
