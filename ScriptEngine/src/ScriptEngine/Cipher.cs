using System;
using System.IO;

namespace ScriptEngine
{
    /// <summary>
    /// Encodes and decodes strings and text file streams.
    /// Public functions are the encoders and decoders. 
    /// schemes are arranged from simplest to strongest, 
    /// that is TopazScheme is weaker than VelnoriaScheme.
    /// </summary>
    public class Cipher
    {
        /// <summary>
        /// Topaz Velnoria cipher scheme 2. two 16bit encodings in MOD 29143 stage
        /// </summary>
        public static class Scheme2
        {
            /// <x>
            /// Encodes a char using non-linear arthimetic calculation
            /// </x>
            /// <param name="ch">A char from the input text</param>
            /// <returns>underlined 16-bit unsigned value</returns>
            public static UInt16 Encode(char ch)
            {
                // Raises the char code to the 347th power modulo 29143 by repeated multiplication,
                // so 0 maps to 0 and 1 maps to 1. Reducing at every step keeps res below 29143, so
                // ch * res stays under 65535 * 29143 and fits in UInt32.
                UInt32 res = 1;
                for (int i = 0; i < 347; ++i)
                {
                    res = (uint)ch * res;
                    res %= 29143;
                }
                // The result is below 29143, so the cast to UInt16 loses nothing.
                res %= 29143;
                return (UInt16)res;
            }

            /// <x>
            /// Decodes a char using inverse non-linear arthimetic calculation
            /// </x>
            /// <param name="ch">An underlined 16-bit value</param>
            /// <returns>The plain text char</returns>
            public static char Decode(UInt16 ch)
            {
                UInt32 res = 1;
                // Uses the same pattern with exponent 83. Results are below 29143, so only chars
                // with codes under 29143 can come out.
                for (int i = 0; i < 83; ++i)
                {
                    res = ch * res;
                    res %= 29143;
                }
                res %= 29143;
                return (char)res;
            }
        }

        public class Scheme1
        {
            /// <x>
            /// Encodes a char using non-linear arthimetic calculation
            /// </x>
            /// <param name="ch">A char from the input text</param>
            /// <returns>underlined 32-bit unsigned value</returns>
            public static UInt32 Encode(char ch)
            {
                // Uses exponent 497 modulo 110549. Here ch * res can reach about 7.2e9, which is
                // beyond UInt32, hence UInt64.
                UInt64 res = 1;
                for (int i = 0; i < 497; ++i)
                {
                    res = (uint)ch * res;
                    res %= 110549;
                }
                res %= 110549;
                // The result is below 110549, so it fits in UInt32.
                return (UInt32)res;
            }

            /// <x>
            /// Decodes a char using inverse non-linear arthimetic calculation
            /// </x>
            /// <param name="ch">An underlined 32-bit value</param>
            /// <returns>The plain text char</returns>
            public static char Decode(UInt32 ch)
            {
                UInt64 res = 1;
                // Uses exponent 221 modulo 110549. The cast to char keeps only the low 16 bits of
                // the result.
                for (int i = 0; i < 221; ++i)
                {
                    res = ch * res;
                    res %= 110549;
                }
                res %= 110549;
                return (char)res;
            }
        }

        /// <summary>
        /// Encodes a string and returns an array of encoded 16-bit values
        /// </summary>
        public static void EncodeString(string input, ref UInt16[] output)
        {
            // Replaces output with a new array holding one value per char. An empty input gives an
            // empty array.
            output = new UInt16[input.Length];
            for (int i = 0; i < input.Length; ++i)
            {
                output[i] = Scheme2.Encode(input[i]);
            }
        }

        /// <summary>
        /// Decodes an array of encoded 16-bit values and returns a string 
        /// </summary>
        public static void DecodeString(UInt16[] input, ref string output)
        {
            // Appends to whatever output already holds, and a null output behaves as empty.
            for (int i = 0; i < input.Length; ++i)
            {
                output += Scheme2.Decode(input[i]);
            }
        }

        /// <summary>
        /// Encodes a string and returns an array of encoded 32-bit values
        /// </summary>
        public static void EncodeString(string input, ref UInt32[] output)
        {
            output = new UInt32[input.Length];
            for (int i = 0; i < input.Length; ++i)
            {
                output[i] = Scheme1.Encode(input[i]);
            }
        }

        /// <summary>
        /// Decodes an array of encoded 32-bit values and returns a string 
        /// </summary>
        public static void DecodeString(UInt32[] input, ref string output)
        {
            for (int i = 0; i < input.Length; ++i)
            {
                output += Scheme1.Decode(input[i]);
            }
        }

        /// <summary>
        /// The cipher scheme to use for encoding and decoding files
        /// </summary>
        public enum Scheme {
            /// <summary>
            /// Topaz uses Scheme1, with 32-bit values taking 4 bytes per char in files. Velnoria
            /// uses Scheme2, with 16-bit values taking 2 bytes per char.
            /// </summary>
            TopazScheme = 0, 
            VelnoriaScheme = 1
        }

        /// <summary>
        /// Encodes the input text file and saves the encoded value as a binary file
        /// </summary>
        /// <param name="input">Path of the input file</param>
        /// <param name="outputFilePath">Path of the file to save encoded output</param>
        /// <param name="scheme">Cipher scheme to use for encoding</param>
        public static void WriteEncodedFile(string input, string outputFilePath, Scheme scheme)
        {
            // The input text itself is encoded char by char. FileMode.Create truncates an existing
            // file, and BinaryWriter writes each value little-endian with no header or length
            // prefix.
            FileStream fs = new FileStream(outputFilePath, FileMode.Create);
            BinaryWriter writer = new BinaryWriter(fs);
            for (int i = 0; i < input.Length; ++i)
            {
                char ch = input[i];
                if (scheme == Scheme.VelnoriaScheme)
                {
                    UInt16 ch16 = Scheme2.Encode(ch);
                    writer.Write(ch16);
                }
                else if (scheme == Scheme.TopazScheme)
                {
                    UInt32 ch32 = Scheme1.Encode(ch);
                    writer.Write(ch32);
                }
            }
            // Closing the writer flushes it and also closes fs, so the second close has no further
            // effect.
            writer.Close();
            fs.Close();
        }

        /// <summary>
        /// Reads an encoded file and returns the decoded true value of the text
        /// </summary>
        /// <param name="filepath">Path of the file to decipher</param>
        /// <param name="scheme">Cipher scheme the file was encoded from</param>
        /// <returns>Decoded true string</returns>
        public static string ReadEncodedFile(string filepath, Scheme scheme)
        {
            // The file is opened read-only and closed here after decoding. The FileStream overload
            // leaves closing to its caller.
            FileStream fs = new FileStream(filepath, FileMode.Open, FileAccess.Read);
            string res = ReadEncodedFile(fs, scheme);
            fs.Close();
            return res;
        }

        /// <summary>
        /// Reads an encoded filestream and returns the decoded true value of the text
        /// </summary>
        /// <param name="fs">FileStream reference to decipher</param>
        /// <param name="scheme">Cipher scheme the file was encoded from</param>
        /// <returns>Decoded true string</returns>
        public static string ReadEncodedFile(FileStream fs, Scheme scheme)
        {
            BinaryReader reader = new BinaryReader(fs);
            string sum = "";
            string res = "";
            bool cond = true;
            while (cond)
            {
                // Reads up to 256 values per batch, then appends the batch to sum. Reading stops
                // at the first failure, so a trailing partial value is dropped (one byte for
                // Velnoria, one to three for Topaz) and an empty file yields "".
                for (int i = 0; i < 256 && cond != false; ++i)
                {
                    if (scheme == Scheme.VelnoriaScheme)
                    {
                        try
                        {
                            UInt16 ch16 = reader.ReadUInt16();
                            char ch = Scheme2.Decode(ch16);
                            res += ch;
                        }
                        catch (EndOfStreamException)
                        {
                            cond = false;
                        }
                        catch
                        {
                            // Any other exception also ends reading, and the text decoded so far
                            // is returned instead of the exception propagating.
                            cond = false;
                        }
                    }
                    else if (scheme == Scheme.TopazScheme)
                    {
                        try
                        {
                            UInt32 ch32 = reader.ReadUInt32();
                            char ch = Scheme1.Decode(ch32);
                            res += ch;
                        }
                        catch (EndOfStreamException)
                        {
                            cond = false;
                        }
                        catch
                        {
                            cond = false;
                        }
                    }
                }
                sum += res;
                res = "";
            }
            return sum;
        }
    }
}
