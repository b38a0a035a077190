using System;
using System.Text;
using System.Xml;
using System.IO;
using System.Security.Cryptography;


namespace WelsaRio.Util
{
  /// <summary>
  /// A public key for general RSA encryption.
  /// </summary>
  /// <remarks>
  /// 
  /// <para>
  /// For more information on RSA public keys, see the <see href="http://ietf.org/rfc/rfc3447.txt">RFC 3447</see>, section 3.1.
  /// </para>
  /// 
  /// </remarks>
  public class RSAPublicKey
  {
    private byte[] exponent;
    private byte[] modulus;

    #region ParsePublicKey

    /// <summary>
    /// Scans the XML for the text of elements named Modulus and Exponent, and stops at the first
    /// "c:EncryptKey" element. If a name repeats, the later value wins. Returns null when either
    /// value is absent or when anything throws, such as malformed XML or bad base64.
    /// </summary>
    public static RSAPublicKey ParsePublicKey(string certificate)
    {
      RSAPublicKey publicKey = null;

      string modulusString = null;
      string exponentString = null;

      try
      {
        bool done = false;

        // read the XML
        string elementName = null;
        using (StringReader stringReader = new StringReader(certificate))
        using (XmlTextReader reader = new XmlTextReader(stringReader))
        {
          reader.WhitespaceHandling = WhitespaceHandling.Significant;
          reader.Normalization = true;
          reader.XmlResolver = null;  // prevent DTD doctype from being loaded

          // read through nodes
          while (reader.Read() && !done)
          {
            switch (reader.NodeType)
            {
              // read the elements for the keys
              case XmlNodeType.Element:
                elementName = reader.Name;

                // when we hit the EncryptKey node, we're done reading
                if (elementName.Equals("c:EncryptKey", StringComparison.Ordinal))
                {
                  done = true;
                }
                break;

              // read the public key values
              case XmlNodeType.Text:
                if (elementName.Equals("Modulus", StringComparison.Ordinal))
                {
                  modulusString = reader.Value;
                }
                else if (elementName.Equals("Exponent", StringComparison.Ordinal))
                {
                  exponentString = reader.Value;
                }
                break;
            }  
          }
        }

        // need our exponent to have no leading 0's
        if (exponentString != null)
        {
          // Only the exponent is trimmed; the modulus is used as decoded. For example, bytes 00 01
          // 00 01 become 01 00 01. An exponent of only zero bytes becomes an empty array.
          byte[] exponent = Convert.FromBase64String(exponentString);

          // remove leading zeros
          int start = 0;
          for (; start < exponent.Length; start++)
          {
            if (exponent[start] != 0)
            {
              break;
            }
          }
          byte[] trimmed = new byte[exponent.Length - start];
          Array.Copy(exponent, start, trimmed, 0, trimmed.Length);

          // back to base 64
          exponentString = Convert.ToBase64String(trimmed);
        }

        // we need both modulus and exponent
        if (modulusString != null && exponentString != null)
        {
          // Both arrays come straight from base64, so their bytes are in big-endian order, as in
          // the XML.
          publicKey = new RSAPublicKey(
            Convert.FromBase64String(modulusString),
            Convert.FromBase64String(exponentString)
          );
        }
      }
      catch (Exception)
      {
      }

      return publicKey;
    }

    #endregion

    #region Properties Exponent, Modulus

    /// <summary>
    /// The public exponent for RSA encryption, as simple bytes.
    /// </summary>
    public byte[] Exponent
    {
      get
      {
        return this.exponent;
      }
    }

    /// <summary>
    /// The public modulus for RSA encryption, as simple bytes.
    /// </summary>
    public byte[] Modulus
    {
      get
      {
        return this.modulus;
      }
    }

    #endregion
    
    #region Constructor RSAPublicKey(byte[], byte[])


    /// <summary>
    /// Constructor that sets the public exponent and modulus.
    /// </summary>
    /// <param name="modulus">The modulus</param>
    /// <param name="exponent">The exponent</param>
    public RSAPublicKey(byte[] modulus, byte[] exponent)
    {
      // The arrays are stored by reference, and the properties return those same arrays. Changes
      // made by a caller therefore alter this key.
      this.exponent = exponent;
      this.modulus = modulus;
    }

    #endregion

		#region Encrypt(string) : byte[]

		/// <summary>
    /// Encrypts the given value using the standard .NET RSA methods.
    /// </summary>
    /// <param name="text">The string to encrypt as a UTF8 string.</param>
    /// <returns>The encrypted value, as a byte array.</returns>
	  public byte[] Encrypt(string text)
		{
			// Provider type 1 together with a named CSP; the key is imported below rather than
			// generated.
			CspParameters parms = new CspParameters(
				1, // PROV_RSA_FULL
				"Microsoft Strong Cryptographic Provider"
			);

			using (RSACryptoServiceProvider provider = new RSACryptoServiceProvider(parms))
			{
	      // populate my public key          
        RSAParameters publicKey = new RSAParameters();
        publicKey.Modulus = this.Modulus;
        publicKey.Exponent = this.Exponent;

				// Only the public parts are set, so this provider can encrypt but cannot decrypt.
				provider.ImportParameters(publicKey);

				// encrypt
        return provider.Encrypt(
        	Encoding.UTF8.GetBytes(text), 
          true    // use OAEP padding
        );
			}
		}

			#endregion
    
  }
}
