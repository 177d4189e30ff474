/*
 * Sustituto de ESS.dll, el motor nativo comercial de firma que llama LibESecure.
 * No es el motor: no firma con criptografía ni consulta TSA ni OCSP. Es un sustituto
 * sencillo, con solo las funciones que llama el build, para que el código del proyecto
 * corra en una máquina sin el motor:
 *  - la licencia nunca se activa: QueryActivate y ActivateSimple rechazan siempre;
 *  - el almacén es una lista de ficheros de certificado; el almacén del sistema
 *    (CryptoAPI) es la carpeta que nombra la variable de entorno ESS_STORE, donde cada
 *    certificado se llama por su huella SHA-1;
 *  - una firma XML es un elemento Signature antes del cierre de la raíz, y una firma PDF
 *    un bloque añadido al final; ambas guardan el certificado, las opciones leídas por
 *    LoadConf y una suma CRC-32 del documento, que la verificación comprueba.
 * Los códigos de salida son los de la tabla de eFirma (InicializaDiccionarioCodigos).
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define MAX_CERTS 64
#define MARCA_PDF "\n%ESS-Firma "

typedef struct
{
    char ruta[4096];
    int clave;
} Entrada;

static Entrada almacen[MAX_CERTS];
static int num_certs = 0;
static char ultimo_error[4096];

/* Opciones guardadas por LoadConf; conf_cargada es 0 hasta la primera carga. */
static int conf_cargada = 0;
static int conf_algoritmo, conf_pades, conf_xml_algoritmo, conf_xades_ver, conf_xml_tipo, conf_tipo_tsp;

/* Cada función, salvo EGET, borra primero el detalle del último error. */
static void limpia(void)
{
    ultimo_error[0] = '\0';
}

static short falla(short codigo, const char *formato, const char *valor)
{
    snprintf(ultimo_error, sizeof ultimo_error, formato, valor ? valor : "");
    return codigo;
}

/* Copia el texto, con su '\0', en la salida; -55 si no cabe. */
static short copia_salida(char *salida, int tam, const char *texto)
{
    size_t n = strlen(texto);
    char bytes[24];
    snprintf(bytes, sizeof bytes, "%lu", (unsigned long) n + 1);
    if (salida == NULL || tam <= 0 || n + 1 > (size_t) tam)
        return falla(-55, "La salida necesita %s bytes", bytes);
    memcpy(salida, texto, n + 1);
    return 0;
}

/* Pasa el texto de UTF-8 (como llegan las cadenas de Mono) a Latin-1, en el que eFirma lee los
   informes de verificación; lo que Latin-1 no tiene queda como '?'. */
static void a_latin1(char *texto)
{
    unsigned char *l = (unsigned char *) texto, *e = l;
    for (; *l; l++)
    {
        if (*l < 0x80)
            *e++ = *l;
        else if ((*l & 0xE0) == 0xC0 && (l[1] & 0xC0) == 0x80)
        {
            unsigned c = ((*l & 0x1Fu) << 6) | (l[1] & 0x3Fu);
            *e++ = c < 0x100 ? (unsigned char) c : '?';
            l++;
        }
        else if ((*l & 0xC0) != 0x80)
            *e++ = '?';
    }
    *e = '\0';
}

/* Lee el fichero entero, terminado en '\0'; NULL si no se puede leer. */
static char *lee_fichero(const char *ruta, size_t *longitud)
{
    FILE *f = ruta ? fopen(ruta, "rb") : NULL;
    char *datos;
    long n;
    if (f == NULL)
        return NULL;
    fseek(f, 0, SEEK_END);
    n = ftell(f);
    rewind(f);
    datos = n < 0 ? NULL : malloc((size_t) n + 1);
    if (datos != NULL && fread(datos, 1, (size_t) n, f) != (size_t) n)
    {
        free(datos);
        datos = NULL;
    }
    fclose(f);
    if (datos != NULL)
    {
        datos[n] = '\0';
        *longitud = (size_t) n;
    }
    return datos;
}

/* CRC-32 (IEEE 802.3), encadenable: suma(suma(0, a), b) es la suma de a seguido de b. */
static unsigned long suma(unsigned long crc, const char *p, size_t n)
{
    int j;
    crc = ~crc & 0xFFFFFFFFUL;
    while (n--)
    {
        crc ^= (unsigned char) *p++;
        for (j = 0; j < 8; j++)
            crc = (crc & 1) ? (crc >> 1) ^ 0xEDB88320UL : crc >> 1;
    }
    return ~crc & 0xFFFFFFFFUL;
}

static int indice_con_clave(void)
{
    int i;
    for (i = 0; i < num_certs; i++)
        if (almacen[i].clave)
            return i;
    return -1;
}

/* El certificado que firma: el primero con clave privada; -8194 si no hay. */
static int indice_firmante(void)
{
    int indice = indice_con_clave();
    return indice < 0 ? falla(-8194, "Ningún certificado del almacén tiene clave privada%s", NULL) : indice;
}

/* -10 si el índice no es de una entrada del almacén, 0 si lo es. */
static short fuera_de_almacen(int indice)
{
    char texto[16];
    snprintf(texto, sizeof texto, "%d", indice);
    return indice < 0 || indice >= num_certs ? falla(-10, "No hay certificado en el índice %s", texto) : 0;
}

static short agrega(const char *ruta)
{
    FILE *f = fopen(ruta, "rb");
    size_t n = strlen(ruta);
    if (f == NULL)
        return falla(-10, "No existe el certificado %s", ruta);
    fclose(f);
    if (num_certs == MAX_CERTS || n >= sizeof almacen[0].ruta)
        return falla(-29, "No cabe en el almacén: %s", ruta);
    strcpy(almacen[num_certs].ruta, ruta);
    /* Un PKCS#12 (.pfx, .p12) trae la clave privada; un certificado suelto, no. */
    almacen[num_certs].clave = n > 4 && (strcasecmp(ruta + n - 4, ".pfx") == 0 || strcasecmp(ruta + n - 4, ".p12") == 0);
    num_certs++;
    return 0;
}

/* Añade del almacén del sistema los certificados cuya huella es sha1, o todos si es NULL. */
static short recorre_sistema(const char *sha1)
{
    const char *carpeta = getenv("ESS_STORE");
    char ruta[4096];
    struct dirent *e;
    short anadidos = 0, r;
    DIR *d = carpeta ? opendir(carpeta) : NULL;
    if (d == NULL)
        return falla(-29, "No se puede abrir el almacén del sistema (ESS_STORE): %s", carpeta);
    while ((e = readdir(d)) != NULL)
    {
        size_t n = strcspn(e->d_name, ".");
        if (n == 0 || (sha1 != NULL && (strlen(sha1) != n || strncasecmp(e->d_name, sha1, n) != 0)))
            continue;
        snprintf(ruta, sizeof ruta, "%s/%s", carpeta, e->d_name);
        if ((r = agrega(ruta)) < 0)
        {
            closedir(d);
            return r;
        }
        anadidos++;
    }
    closedir(d);
    if (sha1 != NULL && anadidos == 0)
        return falla(-10, "No hay certificado con huella SHA-1 %s en el almacén del sistema", sha1);
    return anadidos;
}

short EGET(int limpiar, char *salida, int tam)
{
    short n = 0;
    if (salida != NULL && tam > 0)
    {
        snprintf(salida, (size_t) tam, "%s", ultimo_error);
        n = (short) strlen(salida);
    }
    if (limpiar)
        limpia();
    return n;
}

short QueryActivate(void)
{
    limpia();
    return falla(-578, "Componente sin licencia: el sustituto de ESS.dll no activa ninguna%s", NULL);
}

short ActivateSimple(const char *licencia, const char *ruta_ini)
{
    limpia();
    return falla(-576, "Licencia rechazada: el sustituto de ESS.dll rechaza toda licencia%s", NULL);
}

short LoadConf(const char *ruta)
{
    char linea[1024], seccion[64] = "", clave[128];
    int valor;
    FILE *f;
    limpia();
    if (ruta == NULL || (f = fopen(ruta, "r")) == NULL)
        return falla(-5, "No se puede leer la configuración %s", ruta);
    while (fgets(linea, sizeof linea, f) != NULL)
    {
        if (sscanf(linea, "[%63[^]]]", seccion) == 1 || sscanf(linea, "%127[^=]=%d", clave, &valor) != 2)
            continue;
        if (strcmp(seccion, "Firma") == 0 && strcmp(clave, "Algoritmo") == 0)
            conf_algoritmo = valor;
        else if (strcmp(seccion, "Firma") == 0 && strcmp(clave, "PAdES") == 0)
            conf_pades = valor;
        else if (strcmp(seccion, "XML") == 0 && strcmp(clave, "XmlAlgoritmo") == 0)
            conf_xml_algoritmo = valor;
        else if (strcmp(seccion, "XML") == 0 && strcmp(clave, "XmlXadesVer") == 0)
            conf_xades_ver = valor;
        else if (strcmp(seccion, "XML") == 0 && strcmp(clave, "XmlTipoFirma") == 0)
            conf_xml_tipo = valor;
        else if (strcmp(seccion, "F_Firma") == 0 && strcmp(clave, "Tipo_TSP") == 0)
            conf_tipo_tsp = valor;
    }
    fclose(f);
    conf_cargada = 1;
    return 0;
}

short CertCount(void)
{
    limpia();
    return (short) num_certs;
}

short CertDelete(int indice)
{
    limpia();
    if (fuera_de_almacen(indice) < 0)
        return -10;
    memmove(&almacen[indice], &almacen[indice + 1], (size_t) (num_certs - indice - 1) * sizeof almacen[0]);
    num_certs--;
    return 0;
}

short AddCert(const char *ruta, const char *contrasena, int tipo)
{
    limpia();
    return agrega(ruta ? ruta : "");
}

short AddCertCAPIHash(const char *sha1, int anadir, int tipo, int ventana)
{
    limpia();
    return recorre_sistema(sha1 ? sha1 : "");
}

short AddCertCAPI(const char *titulo, const char *subtitulo, int anadir, int tipo, int ventana)
{
    limpia();
    return recorre_sistema(NULL);
}

short CAPIList(int tipo_operacion, int personales, int otros, char *salida, int tam)
{
    static char texto[MAX_CERTS * 4200];
    size_t n = 0;
    int i;
    short r;
    limpia();
    texto[0] = '\0';
    for (i = 0; i < num_certs; i++)
        n += (size_t) snprintf(texto + n, sizeof texto - n, "%s%d#%s", i ? "|" : "", i, almacen[i].ruta);
    r = copia_salida(salida, tam, texto);
    return r < 0 ? r : (short) num_certs;
}

short PrivateKeyExistsIndex(void)
{
    limpia();
    return (short) indice_con_clave();
}

short ValidateV(int indice, char *salida, int tam)
{
    char texto[4400];
    limpia();
    if (fuera_de_almacen(indice) < 0)
        return -10;
    snprintf(texto, sizeof texto, "Certificado %d: %s, %s clave privada", indice, almacen[indice].ruta,
             almacen[indice].clave ? "con" : "sin");
    return copia_salida(salida, tam, texto);
}

/* ---- XML ---- */

/* Busca la raíz; devuelve su nombre en raiz y el punto donde va la firma, o NULL si no es XML. */
static char *punto_de_firma(char *doc, char *raiz, size_t tam_raiz, int *autocerrada)
{
    char *p = doc, *fin, *cierre;
    size_t n;
    for (;;)
    {
        p += strspn(p, " \t\r\n");
        if (strncmp(p, "<?", 2) == 0 && (fin = strstr(p, "?>")) != NULL)
            p = fin + 2;
        else if (strncmp(p, "<!--", 4) == 0 && (fin = strstr(p, "-->")) != NULL)
            p = fin + 3;
        else if (strncmp(p, "<!", 2) == 0 && (fin = strchr(p, '>')) != NULL)
            p = fin + 1;
        else
            break;
    }
    if (*p != '<')
        return NULL;
    n = strcspn(p + 1, " \t\r\n/>");
    if (n == 0 || n >= tam_raiz || (fin = strchr(p, '>')) == NULL)
        return NULL;
    memcpy(raiz, p + 1, n);
    raiz[n] = '\0';
    *autocerrada = fin[-1] == '/';
    if (*autocerrada)
        cierre = fin - 1;
    else
    {
        /* El documento acaba con el cierre de la raíz. */
        for (cierre = NULL, p = fin; (p = strstr(p, "</")) != NULL; p += 2)
            cierre = p;
        if (cierre == NULL || strncmp(cierre + 2, raiz, n) != 0)
            return NULL;
        fin = cierre + 2 + n + strspn(cierre + 2 + n, " \t\r\n");
        if (*fin != '>')
            return NULL;
    }
    fin++;
    return fin[strspn(fin, " \t\r\n")] == '\0' ? cierre : NULL;
}

/* Suma del documento sin sus elementos Signature. */
static unsigned long suma_sin_firmas(const char *doc)
{
    unsigned long crc = 0;
    const char *p = doc, *firma, *fin;
    while ((firma = strstr(p, "<Signature ")) != NULL && (fin = strstr(firma, "/>")) != NULL)
    {
        crc = suma(crc, p, (size_t) (firma - p));
        p = fin + 2;
    }
    return suma(crc, p, strlen(p));
}

static void escribe_atributo(FILE *f, const char *nombre, const char *valor)
{
    fprintf(f, " %s=\"", nombre);
    for (; valor && *valor; valor++)
    {
        if (*valor == '&')
            fputs("&amp;", f);
        else if (*valor == '<')
            fputs("&lt;", f);
        else if (*valor == '>')
            fputs("&gt;", f);
        else if (*valor == '"')
            fputs("&quot;", f);
        else
            fputc(*valor, f);
    }
    fputc('"', f);
}

short XMLSignV(const char *ruta, const char *ruta_salida, const char *nodo_operacion, const char *nodo_atributos)
{
    char raiz[256], *previo, *doc, *cierre;
    size_t longitud, n;
    int autocerrada, indice;
    unsigned long crc;
    FILE *f;
    limpia();
    if ((doc = lee_fichero(ruta, &longitud)) == NULL || (cierre = punto_de_firma(doc, raiz, sizeof raiz, &autocerrada)) == NULL)
    {
        free(doc);
        return falla(-1111, "No se puede cargar el XML %s", ruta);
    }
    if ((indice = indice_firmante()) < 0)
    {
        free(doc);
        return (short) indice;
    }
    /* El documento tal como queda sin la firma: una raíz autocerrada se abre. */
    n = (size_t) (cierre - doc);
    previo = malloc(longitud + 2 * sizeof raiz + 4);
    if (autocerrada)
        sprintf(previo, "%.*s></%s>%s", (int) n++, doc, raiz, cierre + 2);
    else
        strcpy(previo, doc);
    crc = suma_sin_firmas(previo);
    if (ruta_salida == NULL || (f = fopen(ruta_salida, "wb")) == NULL)
    {
        free(doc);
        free(previo);
        return falla(-3, "No se puede guardar el XML %s", ruta_salida);
    }
    fwrite(previo, 1, n, f);
    fputs("<Signature", f);
    escribe_atributo(f, "Certificado", almacen[indice].ruta);
    if (conf_cargada)
        fprintf(f, " Algoritmo=\"%d\" XadesVer=\"%d\" TipoFirma=\"%d\" TipoTSP=\"%d\"", conf_xml_algoritmo, conf_xades_ver,
                conf_xml_tipo, conf_tipo_tsp);
    else
        fputs(" Configuracion=\"ninguna\"", f);
    escribe_atributo(f, "Nodo", nodo_operacion);
    escribe_atributo(f, "Atributos", nodo_atributos);
    fprintf(f, " Suma=\"%lu\"/>%s", crc, previo + n);
    fclose(f);
    free(doc);
    free(previo);
    return 0;
}

short XMLValidateV(const char *ruta, const char *nodo_operacion, const char *nodo_atributos, char *salida, int tam)
{
    char raiz[256], *doc, *texto, *p, *fin, numero[16];
    size_t longitud, n = 0;
    int autocerrada, firmas = 0;
    unsigned long crc;
    short r;
    limpia();
    if ((doc = lee_fichero(ruta, &longitud)) == NULL || punto_de_firma(doc, raiz, sizeof raiz, &autocerrada) == NULL)
    {
        free(doc);
        return falla(-1111, "No se puede cargar el XML %s", ruta);
    }
    crc = suma_sin_firmas(doc);
    texto = malloc(2 * longitud + 64);
    texto[0] = '\0';
    for (p = doc; (p = strstr(p, "<Signature ")) != NULL && (fin = strstr(p, "/>")) != NULL; p = fin)
    {
        char *campo = strstr(p, " Suma=\"");
        snprintf(numero, sizeof numero, "%d", ++firmas);
        if (campo == NULL || campo > fin || strtoul(campo + 7, NULL, 10) != crc)
        {
            free(doc);
            free(texto);
            return falla(-2, "El documento ha cambiado desde la firma %s", numero);
        }
        n += (size_t) sprintf(texto + n, "Firma %d:%.*s\n", firmas, (int) (fin - p - 10), p + 10);
    }
    free(doc);
    if (firmas == 0)
    {
        free(texto);
        return falla(-1112, "El XML %s no contiene firmas", ruta);
    }
    a_latin1(texto);
    r = copia_salida(salida, tam, texto);
    free(texto);
    return r < 0 ? r : 1;
}

/* ---- PDF ---- */

/* Lee el PDF entero; NULL, con -8198 en el detalle, si no se lee o no empieza por %PDF-. */
static char *lee_pdf(const char *ruta, size_t *longitud)
{
    char *doc = lee_fichero(ruta, longitud);
    if (doc != NULL && *longitud >= 5 && memcmp(doc, "%PDF-", 5) == 0)
        return doc;
    free(doc);
    falla(-8198, "El fichero %s no es un PDF", ruta);
    return NULL;
}

/* Añade al PDF un bloque de firma, con la suma de todo lo que lo precede. */
static short anade_bloque(const char *ruta, const char *doc, size_t longitud, const char *autor, const char *razon,
                          const char *contacto, const char *localizacion)
{
    const char *campos[] = { "Autor", autor, "Razon", razon, "Contacto", contacto, "Localizacion", localizacion };
    const char *v;
    int indice = indice_firmante(), i;
    FILE *f;
    if (indice < 0)
        return (short) indice;
    if ((f = fopen(ruta, "ab")) == NULL)
        return falla(-8196, "No se puede escribir %s", ruta);
    fprintf(f, "%sCertificado=%s", MARCA_PDF, almacen[indice].ruta);
    for (i = 0; i < 8; i += 2)
    {
        fprintf(f, ";%s=", campos[i]);
        for (v = campos[i + 1]; v && *v; v++)
            fputc(*v == '\n' || *v == '\r' ? ' ' : *v, f);
    }
    if (conf_cargada)
        fprintf(f, ";PAdES=%d;Algoritmo=%d;TipoTSP=%d", conf_pades, conf_algoritmo, conf_tipo_tsp);
    fprintf(f, ";Suma=%lu\n", suma(suma(0, doc, longitud), "\n", 1));
    fclose(f);
    return 0;
}

/* Cuenta las firmas del PDF y comprueba su suma; -8204 si el fichero cambió tras una firma. */
static int firmas_pdf(const char *ruta, const char *doc, size_t longitud, char *texto)
{
    const char *p = doc, *fin, *campo;
    int firmas = 0;
    size_t n = 0;
    while ((p = memmem(p, longitud - (size_t) (p - doc), MARCA_PDF, strlen(MARCA_PDF))) != NULL)
    {
        p++;
        fin = memchr(p, '\n', longitud - (size_t) (p - doc));
        fin = fin ? fin : doc + longitud;
        campo = memmem(p, (size_t) (fin - p), ";Suma=", 6);
        if (campo == NULL || strtoul(campo + 6, NULL, 10) != suma(0, doc, (size_t) (p - doc)))
            return falla(-8204, "Una firma de %s no corresponde al fichero", ruta);
        firmas++;
        if (texto != NULL)
            n += (size_t) sprintf(texto + n, "Firma %d: %.*s\n", firmas, (int) (campo - p - 11), p + 11);
    }
    return firmas;
}

short PDFSignV(const char *ruta, const char *autor, const char *razon, const char *contacto, const char *localizacion,
               int cifrar, const char *cifrar_pw, int certificar)
{
    size_t longitud = 0;
    char *doc;
    short r;
    limpia();
    if ((doc = lee_pdf(ruta, &longitud)) == NULL)
        return -8198;
    r = anade_bloque(ruta, doc, longitud, autor, razon, contacto, localizacion);
    free(doc);
    return r;
}

short PDFResignV(const char *ruta, const char *pwd_pdf)
{
    size_t longitud = 0;
    char *doc;
    short r;
    int firmas;
    limpia();
    if ((doc = lee_pdf(ruta, &longitud)) == NULL)
        return -8198;
    if ((firmas = firmas_pdf(ruta, doc, longitud, NULL)) < 0)
        r = (short) firmas;
    else if (firmas == 0)
        r = falla(-8203, "El PDF %s no tiene firmas", ruta);
    else
        r = anade_bloque(ruta, doc, longitud, "", "", "", "");
    free(doc);
    return r;
}

short PDFValidateV(const char *ruta, const char *pwd_pdf, char *salida, int tam)
{
    size_t longitud = 0;
    char *doc, *texto;
    int firmas;
    short r;
    limpia();
    if ((doc = lee_pdf(ruta, &longitud)) == NULL)
        return -8198;
    texto = malloc(2 * longitud + 64);
    texto[0] = '\0';
    firmas = firmas_pdf(ruta, doc, longitud, texto);
    free(doc);
    a_latin1(texto);
    if (firmas < 0)
        r = (short) firmas;
    else if ((r = copia_salida(salida, tam, firmas ? texto : "El documento no contiene firmas")) == 0)
        r = firmas ? 4 : 5;
    free(texto);
    return r;
}
