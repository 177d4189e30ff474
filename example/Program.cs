using System;

namespace com.renterix.security.Ejemplo
{
    /// <summary>
    /// Ejemplo de uso de eFirma: firma y verifica un XML y un PDF con un certificado en fichero.
    /// Uso: Ejemplo.exe fichero.xml fichero.pdf certificado.pfx [contraseña]
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("Uso: Ejemplo.exe fichero.xml fichero.pdf certificado.pfx [contraseña]");
                return 2;
            }

            string contrasena = args.Length > 3 ? args[3] : "";
            string xmlFirmado = args[0] + ".firmado.xml";
            string pdfFirmado = args[1] + ".firmado.pdf";
            eFirma firma = eFirma.Instance;

            bool correcto = Muestra(firma, "SignXadesT " + xmlFirmado, firma.SignXadesT("", args[0], xmlFirmado, args[2], contrasena, "SHA256"));
            correcto &= Muestra(firma, "VerifyXML", firma.VerifyXML(xmlFirmado));
            correcto &= Muestra(firma, "SignPadesT " + pdfFirmado, firma.SignPadesT("", args[1], pdfFirmado, args[2], contrasena, "SHA256", "Autor", "Razón", "Lugar", "Contacto"));
            correcto &= Muestra(firma, "VerifyPDF", firma.VerifyPDF(pdfFirmado));
            return correcto ? 0 : 1;
        }

        /// <summary>
        /// Escribe el resultado de una operación con el código y el literal de salida.
        /// </summary>
        private static bool Muestra(eFirma firma, string operacion, bool resultado)
        {
            Console.WriteLine("{0}: {1} (CodigoSalidaLast {2}) {3}", operacion, resultado, firma.CodigoSalidaLast, firma.LiteralSalidaLast);
            return resultado;
        }
    }
}
