// Stand-in for GostCryptography (GostCryptography.Base.GostAsymmetricAlgorithm, the base of the GOST R 34.10 keys of
// the GostCryptography library over CryptoPro CSP): not served by any registry here, and no GOST provider exists on
// this machine. Only the type is used (MessageInspector tests "is GostAsymmetricAlgorithm" and then takes the
// key's SignatureAlgorithm, a member of AsymmetricAlgorithm); nothing here signs: no GOST key exists, so the
// inspector signs with whatever key the certificate holds (RSA, ECDSA) through SignedXml.
using System.Security.Cryptography;

namespace GostCryptography.Base
{
	public abstract class GostAsymmetricAlgorithm : AsymmetricAlgorithm
	{
	}
}
