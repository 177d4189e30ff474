namespace com.renterix.security
{
    /// <summary>
    /// CRC-32 con el polinomio estándar IEEE 802.3 (reflejado, 0xEDB88320).
    /// </summary>
    internal class Crc32
    {
        /// <summary>
        /// Tabla de los restos de cada byte.
        /// </summary>
        private readonly uint[] tabla = new uint[256];

        public Crc32()
        {
            for (uint i = 0; i < tabla.Length; i++)
            {
                uint resto = i;
                for (int j = 0; j < 8; j++)
                {
                    resto = (resto & 1) != 0 ? (resto >> 1) ^ 0xEDB88320 : resto >> 1;
                }
                tabla[i] = resto;
            }
        }

        /// <summary>
        /// Devuelve el CRC-32 de los bytes.
        /// </summary>
        public uint ComputeChecksum(byte[] bytes)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in bytes)
            {
                crc = (crc >> 8) ^ tabla[(crc ^ b) & 0xFF];
            }
            return ~crc;
        }
    }
}
