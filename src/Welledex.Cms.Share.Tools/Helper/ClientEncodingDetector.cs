using System;
using System.IO;
using System.Linq;
using System.Text;

namespace Welledex.Cms.Share.Tools.Helper
{
    public static class ClientEncodingDetector
    {

        /// <summary>
        ///  به صورت دقیق نیست
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static Encoding DetectTextFileEncodingFast_old(string fileName)
        {
            // A file shorter than four bytes leaves the unread slots at zero, so an empty file
            // falls through to ASCII.
            byte[] buffer = new byte[4];
            using (FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                file.Read(buffer, 0, 4);

            }

            if (buffer[0] == 0x2b && buffer[1] == 0x2f && buffer[2] == 0x76)
                return Encoding.UTF7;
            else if (buffer[0] == 0xef && buffer[1] == 0xbb && buffer[2] == 0xbf)
                return Encoding.UTF8;
            else if (buffer[0] == 0xff && buffer[1] == 0xfe)
                return Encoding.Unicode; //UTF-16LE
            else if (buffer[0] == 0xfe && buffer[1] == 0xff)
                return Encoding.BigEndianUnicode; //UTF-16BE
            else if (buffer[0] == 0 && buffer[1] == 0 && buffer[2] == 0xfe && buffer[3] == 0xff)
                return Encoding.UTF32;//UTF-32BE
            else
                return Encoding.ASCII;
        }



        /// <summary>
        /// Rewinds to position zero and reads the whole stream, whatever the caller's position was.
        /// The stream is left at its end. The int cast limits this to streams under 2 GB.
        /// </summary>
        public static Encoding DetectTextFileEncoding(FileStream sr, int taster = 1000)
        {
            byte[] b = new byte[sr.Length];
            sr.Position = 0;
            sr.Read(b, 0, (int)sr.Length);
            return DetectTextFileEncoding(b, taster);
        }
        /// <summary>
        /// Reads straight from the base stream, starting at position zero, without going through
        /// the reader's own decoding.
        /// </summary>
        public static Encoding DetectTextFileEncoding(StreamReader sr, int taster = 1000)
        {
            byte[] b = new byte[sr.BaseStream.Length];
            sr.BaseStream.Position = 0;
            sr.BaseStream.Read(b, 0, (int)sr.BaseStream.Length);
            return DetectTextFileEncoding(b, taster);
        }



        public static Encoding DetectTextFileEncoding(string fileFullname, int taster = 1000)
        {

            byte[] b = System.IO.File.ReadAllBytes(fileFullname);
            return DetectTextFileEncoding(b, taster);

        }

        /// <summary>
        /// Tries four things in turn. First a byte order mark. Then a UTF-8 validity scan over the
        /// first taster bytes. Then the share of zero bytes at even and odd offsets, which picks a
        /// UTF-16 order. Last, a charset= or encoding= declaration. If none of these decides, it
        /// returns Encoding.Default. A taster of 0, or one larger than the buffer, means the whole
        /// buffer.
        /// </summary>
        public static Encoding DetectTextFileEncoding(byte[] b, int taster = 1000)
        {
            // The four-byte marks are tested first because FF FE 00 00 also starts with the UTF-16
            // LE mark FF FE.
            if (b.Length >= 4 && b[0] == 0x00 && b[1] == 0x00 && b[2] == 0xfe && b[3] == 0xff)
            {
                return Encoding.GetEncoding("utf-32BE");
            }
            else if (b.Length >= 4 && b[0] == 0xff && b[1] == 0xfe && b[2] == 0x00 && b[3] == 0x00)
            {
                return Encoding.UTF32;
            }
            else if (b.Length >= 2 && b[0] == 0xfe && b[1] == 0xff)
            {
                return Encoding.BigEndianUnicode;
            }
            else if (b.Length >= 2 && b[0] == 0xff && b[1] == 0xfe)
            {
                return Encoding.Unicode;
            }
            else if (b.Length >= 3 && b[0] == 0xef && b[1] == 0xbb && b[2] == 0xbf)
            {
                return Encoding.UTF8;
            }
            else if (b.Length >= 3 && b[0] == 0x2b && b[1] == 0x2f && b[2] == 0x76)
            {
                return Encoding.UTF7;
            }

            // ##### 1. estimate the pattern using first byte in file
            if (taster == 0 || taster > b.Length)
                taster = b.Length;    // Taster size can't be bigger than the filesize obviously.
            // The scan stops four bytes short of taster so that lookahead up to i+3 stays in
            // range. Sequences in the last few bytes are never examined.
            int i = 0;
            bool utf8 = false;
            while (i < taster - 4)
            {

                // ASCII bytes neither confirm nor reject UTF-8, so plain ASCII text leaves utf8
                // false and goes on to the later checks.
                if (b[i] <= 0x7F)
                {   /* 7F == 127 ,0x00 - 0x7F (0-127) ASCII chars if you use the first byte to estimate the total byte length in utf-8 (N bytes)
                     * at fisrt you should change the [decimalByte] to binary , then see how many bits has been set to 1 from Most Significant Byte to Left)
                     * So ,if the binary representation has no leading "1" its in fact ASCII character. as you see on above the binary representation in range (0x00 - 0x7F)
                     * It has no "1" in MSB. so to get the number of bytes count you have to count how many "1" you have in MSB
                     */
                    i += 1; continue;
                } // else byte is normal English 



                // Starting at C2 excludes the overlong lead bytes C0 and C1. Continuation bytes
                // must lie in 80–BF.
                if (b[i] >= 0xC2 && b[i] <= 0xDF
                    && b[i + 1] >= 0x80 && b[i + 1] < 0xC0)
                {  /*	((192)) 0xC2–0xDF (194-223)non-overlong 2-byte 
                    ((128))     * 0x80–0xBF (128-191) (:private use area):
                    */
                    i += 2;
                    utf8 = true; continue;
                }

                // A lead byte E0–EF followed by two continuation bytes is taken as a three-byte
                // sequence.
                if (b[i] >= 0xE0 && b[i] <= 0xEF
                    && b[i + 1] >= 0x80 && b[i + 1] < 0xC0
                    && b[i + 2] >= 0x80 && b[i + 2] < 0xC0)
                {   /* ((224))0xE0 (224) A0–BF overlong 3-byte
                     * ((128))0x80–0xBF 128-191
                     * 0x80–0xBF 128-191
                     * 0x80–0xBF 128-191
                 */
                    i += 3;
                    utf8 = true; continue;
                }

                // A lead byte F0–F4 followed by three continuation bytes is taken as a four-byte
                // sequence.
                if (b[i] >= 0xF0 && b[i] <= 0xF4
                    && b[i + 1] >= 0x80 && b[i + 1] < 0xC0
                    && b[i + 2] >= 0x80 && b[i + 2] < 0xC0
                    && b[i + 3] >= 0x80 && b[i + 3] < 0xC0)
                {   /* ((240))0xF0–0xF4	non-overlong 4–byte
                      * x*80 -(x*BF) 128 - 191 
                      */
                    i += 4;
                    utf8 = true; continue;
                }
                // One byte that fits no pattern rejects UTF-8 for the whole sample, even after
                // earlier valid sequences.
                utf8 = false; break;

            }
            // UTF-8 is returned only when at least one multi-byte sequence was seen and the scan
            // was never broken off.
            if (utf8 == true)
            {
                return Encoding.UTF8;
            }

            // The count is divided by the whole taster, but only half the offsets are counted.
            // Example: taster 1000 with 101 zeros at even offsets gives 0.101 > 0.1, which means
            // big-endian.
            double threshold = 0.1;
            int count = 0;
            // Zeros at even offsets suggest the high byte comes first, as in UTF-16 BE ASCII text.
            for (int n = 0; n < taster; n += 2)
                if ((b[n + 0] == 0)) count++;

            if (((double)(count) / (double)(taster)) > threshold)
            {
                return Encoding.BigEndianUnicode;
            }

            count = 0;
            // Zeros at odd offsets suggest the low byte comes first, which is UTF-16 LE.
            for (int n = 1; n < taster; n += 2)
                if ((b[n + 0] == 0)) count++;

            if (((double)(count) / (double)(taster)) > threshold)
            {
                return Encoding.Unicode;
            }


            // (arbitrary metric) however ,if there was not any lead bytes characters occured again there is pretty good chance we are not dealing with unicode at all
            // Read the bytes as though they're ASCII
               for (int n = 0; n < taster - 9; n++)
            {
                // Case-insensitive match for "charset=" or "encoding=", as in an HTML meta tag or
                // an XML declaration. The bound taster - 9 keeps b[n + 8] in range.
                if ((((b[n + 0] == 'c') || (b[n + 0] == 'C')) &&
                    ((b[n + 1] == 'h') || (b[n + 1] == 'H')) &&
                    ((b[n + 2] == 'a') || (b[n + 2] == 'A')) &&
                    ((b[n + 3] == 'r') || (b[n + 3] == 'R')) &&
                    ((b[n + 4] == 's') || (b[n + 4] == 'S')) &&
                    ((b[n + 5] == 'e') || (b[n + 5] == 'E')) &&
                    ((b[n + 6] == 't') || (b[n + 6] == 'T')) &&
                    ((b[n + 7] == '='))) ||
                    (((b[n + 0] == 'e') || (b[n + 0] == 'E')) &&
                    ((b[n + 1] == 'n') || (b[n + 1] == 'N')) &&
                    ((b[n + 2] == 'c') || (b[n + 2] == 'C')) &&
                    ((b[n + 3] == 'o') || (b[n + 3] == 'O')) &&
                    ((b[n + 4] == 'd') || (b[n + 4] == 'D')) &&
                    ((b[n + 5] == 'i') || (b[n + 5] == 'I')) &&
                    ((b[n + 6] == 'n') || (b[n + 6] == 'N')) &&
                    ((b[n + 7] == 'g') || (b[n + 7] == 'G')) &&
                    ((b[n + 8] == '='))))
                {
                  
                        // Moves n just past the '='. "charset=" is 8 bytes and "encoding=" is 9.
                        if (b[n + 0] == 'c' || b[n+0]=='C')
                            n += 8;
                        else
                            n += 9;
                        // A single opening quote, double or single, is skipped before the name.
                        if ((b[n] == '"') || (b[n] == '\''))
                            n++;
                        // The name is the run of letters, digits, '-' and '_' that follows, e.g.
                        // "utf-8" or "windows-1256".
                        int c = n;
                        while (
                            (n < taster) && (
                            (b[n] == '_') ||
                            (b[n] == '-') ||
                            ((b[n] >= '0') && (b[n] <= '9')) ||
                            ((b[n] >= 'a') && (b[n] <= 'z')) ||
                            ((b[n] >= 'A') && (b[n] <= 'Z'))
                            )
                            )
                        {
                            n++;
                        }


                        byte[] nb = new byte[n - c];
                        System.Array.Copy(b, c, nb, 0, n - c);
                        try
                        {
                            string charSet = Encoding.ASCII.GetString(nb);
                            // An unknown or empty name makes GetEncoding throw. The catch then
                            // ends the scan, so any later declaration is never tried.
                            Encoding e = Encoding.GetEncoding(charSet);
                            return e;
                        }
                        catch
                        {
                            break;
                        }


                    }
            }

            // Encoding.Default is platform-dependent: the ANSI code page on .NET Framework, UTF-8
            // on .NET Core and later.
            return Encoding.Default;
        }
    }
}
