namespace A {
	using System;
	using System.IO;
	using System.Reflection;


	/// <exclude />
	internal class ResourceDecoder {
		static ResourceDecoder() {
			Eval = null;
			Inflate = null;

			Eval = new MemoryStream(0);
			Inflate = new MemoryStream(0);
			locker = new object();
		} // ResourceDecoder

		static string GetShortName(System.Reflection.Assembly assembly) {
			string name = assembly.FullName;
			int i = name.IndexOf(',');
			if (i >= 0) {
				name = name.Substring(0, i);
			} // if

			return name;
		} // GetShortName

        /// <summary>
        /// Returns the public key token of an assembly as an array of bytes in most to least
        /// significant order, or null if the assembly has no public key token.
        /// </summary>
        /// <param name="assembly">Assembly whose public key token is returned.</param>
        /// <returns>The public key token bytes, or null.</returns>
        static byte [] GetPublicKeyToken (System.Reflection.Assembly assembly)
        {
            try {
                string fullName = assembly.FullName;
                int index = fullName.IndexOf("PublicKeyToken=");
                if (index<0)
                    index = fullName.IndexOf("publickeytoken=");
                if (index<0)
                    return null;                                 // This is not a signed assembly.
                index += 15;
                if (fullName[index]=='n' || fullName[index]=='N')
                    return null;                                 // The public key token is null.
                string hex = fullName.Substring(index, 16);      // The string of hex digits.
                long token = long.Parse(hex, System.Globalization.NumberStyles.HexNumber);
                byte [] bytes = BitConverter.GetBytes(token);
                Array.Reverse(bytes);                            // Now in msb to lsb order.
                return bytes;
            }
            catch{}
            return null;
        }

		internal static byte[] Decode(int offset, System.IO.Stream stream) {
			lock (locker) {
				Stream content = stream;
				MemoryStream decoded = null;

				// 1. Read header information: options
				ushort compacted_options = (ushort) stream.ReadByte();
				compacted_options = (ushort) (~compacted_options);
				for ( int i=1; i<2; i ++ ) stream.ReadByte();

				// 2. Remove the encryption if necessary.
				if ((compacted_options&EncryptedFlag) != 0) {
					System.Security.Cryptography.DESCryptoServiceProvider DESCrypto = new System.Security.Cryptography.DESCryptoServiceProvider();

					// 2.a Read initialization vector.
					byte[] iv = new byte[8];
					stream.Read(iv, 0, 8);
					DESCrypto.IV = iv;

					// 2.b Read key.
					byte[] kr = new byte[8];
					stream.Read(kr, 0, 8);

					// 2.c A key of zeros means the assembly's public key token is used.
					bool keyNull = true;
					foreach (byte b in kr) {
						if (b != 0) {
							keyNull = false;
							break;
						} // if
					} // for

					if (keyNull) {
						kr = ResourceDecoder.GetPublicKeyToken(Assembly.GetExecutingAssembly());
					}
					
					DESCrypto.Key = kr;

					// 2.d Use the memory stream for the decrypted data
					Eval.Position = 0;

					// 2.e Decrypt remainder of file data
					System.Security.Cryptography.ICryptoTransform cryptoTransform = DESCrypto.CreateDecryptor();

					int inBlockSize = cryptoTransform.InputBlockSize;
					byte[] outBlock = new byte[cryptoTransform.OutputBlockSize];
					byte[] inBlock = new byte[cryptoTransform.InputBlockSize];

					int position = (int) stream.Position;
					for (; position + inBlockSize < stream.Length; position += inBlockSize) {
						stream.Read(inBlock, 0, inBlockSize);
						int count = cryptoTransform.TransformBlock(inBlock, 0, inBlockSize, outBlock, 0);
						Eval.Write(outBlock, 0, count);
					} // for

					stream.Read(inBlock, 0, (int) (stream.Length - position));
					byte[] result = cryptoTransform.TransformFinalBlock(inBlock, 0, (int) (stream.Length - position));
					Eval.Write(result, 0, result.Length);
					content = Eval; // decrypted content
					content.Position = 0;

					decoded = Eval;
				} // if

				// 3. Remove the compression if necessary
				if ((compacted_options&CompressedFlag) != 0) {
					try {
						Inflate.Position = 0;

						System.IO.Compression.DeflateStream inflate = new System.IO.Compression.DeflateStream(content, System.IO.Compression.CompressionMode.Decompress);
						int size = 1000;
						byte[] buffer = new byte[size];
						int count;

						do {
							count = inflate.Read(buffer, 0, size);
							if (count > 0) {
								Inflate.Write(buffer, 0, count);
							} // if
						} while (count >= size);

						decoded = Inflate;
					} catch (Exception) {} // try
				} // if

				// 4. Return the clear file data
				if (decoded != null) {
					return decoded.ToArray();
				}

				byte[] data = new byte[stream.Length - stream.Position];
				stream.Read(data, 0, data.Length);
				return data;
			} // lock
		} // Decode

		private const int EncryptedFlag = 2;
		private const int CompressedFlag = 8;

        private static readonly MemoryStream Eval;
		private static readonly MemoryStream Inflate;
		private static readonly object locker;
	}; // ResourceDecoder
} // namespace
