namespace EvroDex.Core
{
    public enum InitialCrcValue { 
        /// <summary>
        /// The chosen value seeds the CRC register, so both ends of a link must agree on it or
        /// every checksum mismatches.
        /// </summary>
        Zeros = 0b_0000_0000_0000_0000, // default according to BCP spec
        NonZero1 = 0b_1111_1111_1111_1111, // recommended if DataUpload command is always expected
        NonZero2 = 0b_0001_1101_0000_1111,
    }
}
