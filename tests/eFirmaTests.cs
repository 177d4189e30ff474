/*
 * Exercises eFirma through its public calls and checks three things after each one: the return
 * value, CodigoSalidaLast with LiteralSalidaLast, and the files the call writes. Each test
 * instance gets its own temporary folder. That folder holds a certificate file and a store
 * directory, and ESS_STORE points at the store. Several tests run a second thread against the same
 * singleton to check that one caller's result and output are not disturbed by another. The
 * configuration checks read Config.ini under the application base directory, which lives outside
 * the temporary folder.
 */
using System;
using System.IO;
using Xunit;

namespace com.renterix.security.Tests
{
    /// <summary>
    /// Los trabajos de eFirma como los usa quien llama, sobre el sustituto de ESS.dll (stubs/ESS).
    /// Una sola clase: las pruebas comparten el singleton y el almacén del motor, y corren en serie.
    /// </summary>
    public class eFirmaTests : IDisposable
    {
        /// <summary>
        /// The Guid in "N" format makes the folder name unique, and xUnit builds a new instance for
        /// every test, so no two tests share a folder.
        /// </summary>
        private readonly string carpeta = Path.Combine(Path.GetTempPath(), "efirma-" + Guid.NewGuid().ToString("N"));
        private readonly string almacenSistema;
        private readonly string certificado;
        /// <summary>
        /// Captured once per test, so a test that runs after the singleton was disposed works with
        /// whatever Instance returns at that point.
        /// </summary>
        private readonly eFirma firma = eFirma.Instance;

        /// <summary>
        /// Shared by every test and never deleted by Dispose, so sections written by one test
        /// remain for the next.
        /// </summary>
        private static readonly string ConfigIni = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuracion", "Config.ini");

        public eFirmaTests()
        {
            almacenSistema = Directory.CreateDirectory(Path.Combine(carpeta, "almacen")).FullName;
            // The environment variable is process-wide, so each test replaces the store path of
            // the previous test and has to set it before any call that reads the store.
            Environment.SetEnvironmentVariable("ESS_STORE", almacenSistema);
            // Only the extension and text matter to the checks: a .pfx written this way validates
            // with a private key, while a .cer with "x509" is rejected with -1.
            certificado = Escribe("firmante.pfx", "pkcs12");
        }

        public void Dispose()
        {
            // The recursive delete removes the store and every signed output along with the
            // folder.
            Directory.Delete(carpeta, true);
        }

        private string Escribe(string nombre, string contenido)
        {
            string ruta = Path.Combine(carpeta, nombre);
            File.WriteAllText(ruta, contenido);
            return ruta;
        }

        [Fact]
        public void Instance_EsUnicoYCreaLaConfiguracion()
        {
            Assert.Same(firma, eFirma.Instance);
            Assert.True(Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuracion")));

            // After Dispose, the static GetLiteralEdatalia still answers and Instance hands out a
            // different object.
            firma.Dispose();
            Assert.StartsWith("No existe el certificado", eFirma.GetLiteralEdatalia(-10));
            Assert.NotSame(firma, eFirma.Instance);

            // Crear y desechar instancias en otro hilo no rompe la tabla de quien pide un literal.
            Exception error = null;
            // The worker builds instances with new and disposes them, while the test thread keeps
            // reading the literal until the worker ends.
            var hilo = new System.Threading.Thread(() =>
            {
                try
                {
                    for (int i = 0; i < 2000; i++)
                    {
                        new eFirma().Dispose();
                    }
                }
                catch (Exception ex)
                {
                    // An exception on another thread would not fail the test, so it is kept here
                    // and checked after Join.
                    error = ex;
                }
            });
            hilo.Start();
            try
            {
                while (hilo.IsAlive)
                {
                    Assert.StartsWith("No existe el certificado", eFirma.GetLiteralEdatalia(-10));
                }
            }
            finally
            {
                // Joining in finally lets the worker finish even when an assertion in the loop
                // fails.
                hilo.Join();
            }
            Assert.Null(error);
        }

        [Fact]
        public void GenerarCSV_DeFicheroAgrupaElCrc()
        {
            // Uno de cada 430 CRC tiene menos de ocho cifras: con 5000 códigos alguno lo tiene.
            for (int i = 0; i < 5000; i++)
            {
                // For identifier 42 the code starts with 900042 and the current year, followed by
                // two four-digit groups. The final \d* accepts a last group of any length.
                Assert.Matches("^900042-" + DateTime.Now.Year + @"-\d{4}-\d{4}-\d*$", firma.GenerarCSV(42, certificado));
            }
            // A missing file gives an empty string rather than an exception.
            Assert.Equal(string.Empty, firma.GenerarCSV(42, Path.Combine(carpeta, "no-existe.pdf")));
        }

        [Fact]
        public void GenerarCSV_SinArgumentosEsUnGuidNuevo()
        {
            string csv = firma.GenerarCSV();

            Assert.StartsWith("ARCE:", csv);
            // Guid.Parse throws on anything after "ARCE:" that is not a Guid, and that fails the
            // test.
            Guid.Parse(csv.Substring(5));
            Assert.NotEqual(csv, firma.GenerarCSV());
        }

        [Fact]
        public void SetConfiguracion_EscribeElIniYLaLicenciaSeRechaza()
        {
            string xml = "<CONFIG><TSA_HOST>https://tsa.prueba</TSA_HOST><LDAP_HOST>http://ocsp.prueba</LDAP_HOST>"
                + "<WIDGET_PDF><OCULTO>0</OCULTO><IMPRIMIR>1</IMPRIMIR><SOLO_IMAGEN>0</SOLO_IMAGEN><ANCHO>300</ANCHO><ALTO>80</ALTO>"
                + "<PAGINA>2</PAGINA><POSICION_X>10</POSICION_X><POSICION_Y>20</POSICION_Y></WIDGET_PDF>"
                + "<VALIDACION_SOLO_OCSP>1</VALIDACION_SOLO_OCSP></CONFIG>";

            // The call throws, yet the assertions below find the ini already written, so the file
            // is written before the licence check fails.
            Exception ex = Assert.Throws<Exception>(() => firma.SetConfiguracion(xml));

            Assert.Contains("activación", ex.Message);
            string ini = File.ReadAllText(ConfigIni);
            // [^\[]* cannot cross the '[' of the next header, which keeps each match inside the
            // named section.
            Assert.Matches(@"\[SelloTSP\][^\[]*URL=https://tsa.prueba", ini);
            Assert.Matches(@"\[OCSP\][^\[]*URL=http://ocsp.prueba", ini);
            // POSICION_X becomes Izquierda, POSICION_Y becomes Arriba, ANCHO becomes Anchura, ALTO
            // becomes Altura and PAGINA becomes LocTipo, in exactly this order; \r?\n accepts
            // either line ending.
            Assert.Matches(@"\[Widget\][^\[]*Oculto=0\r?\nImprimir=1\r?\nIzquierda=10\r?\nArriba=20\r?\nAnchura=300\r?\nAltura=80\r?\nLocTipo=2", ini);
            Assert.Matches(@"\[Firma\][^\[]*Visible=1", ini);
        }

        [Fact]
        public void SetConfiguracionWidgetImagen_EscribeLaImagenEnElIni()
        {
            firma.SetConfiguracionWidgetImagen("/imagenes/firma.png");

            // ImagenTipo=1 must sit on the line just before ImagenRuta.
            Assert.Matches(@"\[Widget\][^\[]*Oculto=0[^\[]*ImagenTipo=1\r?\nImagenRuta=/imagenes/firma.png", File.ReadAllText(ConfigIni));
        }

        [Fact]
        public void ValidarCertificado_DeFicheroYDelAlmacenPorHuella()
        {
            Assert.True(firma.ValidarCertificado("", certificado, "1234"));
            Assert.Equal(1, firma.CodigoSalidaLast);
            Assert.Contains("firmante.pfx, con clave privada", firma.LiteralSalidaLast);

            // With an empty path and password, the certificate is found in the store as a file
            // named after the thumbprint.
            string huella = "0A1B2C3D4E5F60718293A4B5C6D7E8F901234567";
            File.WriteAllText(Path.Combine(almacenSistema, huella + ".p12"), "pkcs12");
            Assert.True(firma.ValidarCertificado(huella, "", ""));
            Assert.Contains(huella + ".p12", firma.LiteralSalidaLast);
        }

        [Fact]
        public void ValidarCertificado_RechazaSinCertificadoOConFicheroInexistente()
        {
            Assert.False(firma.ValidarCertificado("", "", ""));

            string falta = Path.Combine(carpeta, "falta.pfx");
            Assert.False(firma.ValidarCertificado("", falta, ""));
            Assert.Equal(-10, firma.CodigoSalidaLast);
            Assert.Contains("No existe el certificado", firma.LiteralSalidaLast);
            // The text that the static table keeps for -10 includes the path of the last missing
            // file.
            Assert.Contains(falta, eFirma.GetLiteralEdatalia(-10));

            // A thumbprint with no matching file in the store gives the same -10 as a missing
            // file.
            Assert.False(firma.ValidarCertificado("FFFF", "", ""));
            Assert.Equal(-10, firma.CodigoSalidaLast);
        }

        [Fact]
        public void ValidarCertificado_SinClavePrivadaNoSirve()
        {
            Assert.False(firma.ValidarCertificado("", Escribe("publico.cer", "x509"), ""));
            Assert.Equal(-1, firma.CodigoSalidaLast);
        }

        [Fact]
        public void SignXades_FirmaTYXLYVerifyXMLLasComprueba()
        {
            string xml = Escribe("factura.xml", "<?xml version=\"1.0\"?>\n<Factura><Importe>10</Importe></Factura>\n");
            string firmadoT = Path.Combine(carpeta, "factura-t.xml");
            string firmadoXL = Path.Combine(carpeta, "factura-xl.xml");

            // The written attributes follow the arguments. SHA1 gives Algoritmo 1 and SHA512 gives
            // 5; v_1_3_2 gives XadesVer 2 and the default gives 4; Enveloping gives TipoFirma 1;
            // XL gives TipoTSP 2 where T gives 0.
            Assert.True(firma.SignXadesT("", xml, firmadoT, certificado, "1234", "SHA1"));
            Assert.True(firma.SignXadesXL("", xml, firmadoXL, certificado, "1234", "SHA512", "", "", EnumXadesVersion.v_1_3_2, EnumXMLTipoFirma.Enveloping));
            Assert.Contains("Algoritmo=\"1\" XadesVer=\"4\" TipoFirma=\"0\" TipoTSP=\"0\"", File.ReadAllText(firmadoT));
            Assert.Contains("Algoritmo=\"5\" XadesVer=\"2\" TipoFirma=\"1\" TipoTSP=\"2\"", File.ReadAllText(firmadoXL));
            // The braces in the file name check that a path reaches LiteralSalidaLast as plain
            // text, not as a format placeholder.
            Assert.True(firma.SignXadesXL("", xml, firmadoXL, Escribe("firmante {2}.pfx", "pkcs12"), "1234", "SHA512"));
            Assert.Contains("Algoritmo=\"5\" XadesVer=\"4\" TipoFirma=\"0\" TipoTSP=\"2\"", File.ReadAllText(firmadoXL));

            Assert.True(firma.VerifyXML(firmadoXL));
            Assert.Equal(1, firma.CodigoSalidaLast);
            Assert.Contains("firmante {2}.pfx", firma.LiteralSalidaLast);

            // An XML without signatures gives -1112, while a signed file whose amount was edited
            // gives -2.
            Assert.False(firma.VerifyXML(xml));
            Assert.Equal(-1112, firma.CodigoSalidaLast);
            Assert.Contains("no contiene firmas", firma.LiteralSalidaLast);

            File.WriteAllText(firmadoT, File.ReadAllText(firmadoT).Replace(">10<", ">99<"));
            Assert.False(firma.VerifyXML(firmadoT));
            Assert.Equal(-2, firma.CodigoSalidaLast);
        }

        [Fact]
        public void SignXades_RechazaLoQueNoEsXml()
        {
            // Malformed XML gives -1111 and no output file is created.
            Assert.False(firma.SignXadesT("", Escribe("roto.xml", "<a><b></a"), Path.Combine(carpeta, "salida.xml"), certificado, "", "SHA256"));
            Assert.Equal(-1111, firma.CodigoSalidaLast);
            Assert.False(File.Exists(Path.Combine(carpeta, "salida.xml")));
        }

        [Fact]
        public void SignPades_FirmaCopiaReSignYVerifyPDF()
        {
            string pdf = Escribe("contrato.pdf", "%PDF-1.4\n1 0 obj<<>>endobj\ntrailer<<>>\n%%EOF\n");
            string firmadoT = Path.Combine(carpeta, "contrato-t.pdf");
            string firmadoXL = Path.Combine(carpeta, "contrato-xl.pdf");
            string refirmado = Path.Combine(carpeta, "contrato-re.pdf");

            // Like the braces in the XML test, "{1}" in the reason has to come back verbatim when
            // the file is verified.
            Assert.True(firma.SignPadesT("", pdf, firmadoT, certificado, "1234", "SHA256", "Ana", "Aprobación {1}", "Bilbao", "ana@prueba"));
            Assert.True(firma.SignPadesXL("", pdf, firmadoXL, certificado, "1234", "SHA256", "Ana", "Conforme", "Bilbao", "ana@prueba"));
            // The fields are written as Autor, Razon, Contacto, Localizacion, which is not the
            // order of the arguments; T writes PAdES=2 and XL writes PAdES=3.
            Assert.Contains("Autor=Ana;Razon=Aprobación {1};Contacto=ana@prueba;Localizacion=Bilbao;PAdES=2", File.ReadAllText(firmadoT));
            Assert.Contains("PAdES=3;Algoritmo=1;TipoTSP=2", File.ReadAllText(firmadoXL));
            // Resigning adds a second signature to the XL output, and verification lists the
            // signatures one per line.
            Assert.True(firma.ReSignPades("", firmadoXL, refirmado, certificado, "1234", "SHA256"));

            Assert.True(firma.VerifyPDF(refirmado));
            Assert.Matches("Firma 1: .*\nFirma 2: ", firma.LiteralSalidaLast);

            Assert.True(firma.VerifyPDF(firmadoT));
            Assert.Contains("Razon=Aprobación {1};", firma.LiteralSalidaLast);

            // An unsigned PDF fails verification with -1, and resigning it gives -8203; a file
            // that is not a PDF gives -8198 for both verifying and signing.
            Assert.False(firma.VerifyPDF(pdf));
            Assert.Equal(-1, firma.CodigoSalidaLast);
            Assert.False(firma.ReSignPades("", pdf, refirmado, certificado, "1234", "SHA256"));
            Assert.Equal(-8203, firma.CodigoSalidaLast);

            Assert.False(firma.VerifyPDF(certificado));
            Assert.Equal(-8198, firma.CodigoSalidaLast);
            Assert.False(firma.SignPadesT("", certificado, firmadoT, certificado, "1234", "SHA256", "", "", "", ""));
            Assert.Equal(-8198, firma.CodigoSalidaLast);

            // Refirmar mientras otro hilo firma con otro certificado y añade el almacén del sistema.
            File.WriteAllText(Path.Combine(almacenSistema, "3333333333333333333333333333333333333333.pfx"), "pkcs12");
            // The worker signs into its own output file with a different certificate and also
            // calls CryptoAPI. Every resigned file must still name this thread's certificate and
            // empty fields.
            string otro = Escribe("otro.pfx", "pkcs12");
            var hilo = new System.Threading.Thread(() =>
            {
                for (int i = 0; i < 100; i++)
                {
                    firma.SignPadesT("", pdf, Path.Combine(carpeta, "otro.pdf"), otro, "", "SHA1", "", "", "", "");
                    firma.CryptoAPI();
                }
            });
            hilo.Start();
            try
            {
                for (int i = 0; i < 100; i++)
                {
                    Assert.True(firma.ReSignPades("", firmadoXL, refirmado, certificado, "1234", "SHA256"));
                    Assert.Contains("Certificado=" + certificado + ";Autor=;Razon=;Contacto=;Localizacion=;PAdES=3;Algoritmo=1;", File.ReadAllText(refirmado));
                }
            }
            finally
            {
                hilo.Join();
            }
        }

        [Fact]
        public void CryptoAPI_AnadeElAlmacenDelSistema()
        {
            File.WriteAllText(Path.Combine(almacenSistema, "1111111111111111111111111111111111111111.cer"), "x509");
            File.WriteAllText(Path.Combine(almacenSistema, "2222222222222222222222222222222222222222.pfx"), "pkcs12");

            // ConfigureForTargetLogging replaces the NLog configuration, so Info and higher
            // messages go only to this memory target.
            var memoria = new NLog.Targets.MemoryTarget { Layout = "${message}" };
            NLog.Config.SimpleConfigurator.ConfigureForTargetLogging(memoria, NLog.LogLevel.Info);

            Assert.True(firma.ValidarCertificado("", certificado, "1234"));
            Assert.Equal(1, firma.CryptoAPI());
            Assert.Equal("Proceso realizado correctamente.", firma.LiteralSalidaLast);
            Assert.True(firma.InformacionCertificados());
            // Clearing the configuration stops logging before the captured messages are read; the
            // last one comes from InformacionCertificados and carries exit code 3.
            NLog.LogManager.Configuration = null;
            Assert.Contains("Informacion_Certificados Código de salida: 3 ", memoria.Logs[memoria.Logs.Count - 1]);

            // CryptoAPI desde otro hilo no cambia el resultado de una verificación en curso.
            string xml = Escribe("sin-firma.xml", "<a/>");
            var hilo = new System.Threading.Thread(() =>
            {
                for (int i = 0; i < 200; i++)
                {
                    firma.CryptoAPI();
                }
            });
            hilo.Start();
            try
            {
                for (int i = 0; i < 200; i++)
                {
                    // While CryptoAPI runs on another thread, verifying an unsigned XML must
                    // return false every time.
                    Assert.False(firma.VerifyXML(xml));
                }
            }
            finally
            {
                hilo.Join();
            }

            // A store path that does not exist makes CryptoAPI return -29, with the path included
            // in the literal.
            Environment.SetEnvironmentVariable("ESS_STORE", Path.Combine(carpeta, "no-existe"));
            Assert.Equal(-29, firma.CryptoAPI());
            Assert.Contains("no-existe", firma.LiteralSalidaLast);
        }
    }
}
