/*
 * Checks password complexity with a regular expression and hashes passwords as a plain SHA-512
 * digest of their UTF-8 bytes. VerifyPassword re-hashes the input the same way and compares it
 * byte by byte with a stored digest. Stored hashes therefore have to come from ComputeSha512Hash
 * for a check to succeed.
 */
using System;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.BaseClass;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Logging;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.ConfigModels;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Dtos;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using System.Net.Mail;
using System.Security.Claims;
using System.Text;
using System.Text.RegularExpressions;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.AuditModels;
using System.Security.Cryptography;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.Config
{
    public class PasswordManagement : TissueManagementBaseClass
    {
        public PasswordManagement(IHttpContextAccessor accessor) : base(accessor)
        {

        }

        public bool IsPasswordComplex(string password)
        {
            bool result = false;
            // Needs at least one lowercase letter, one uppercase letter, one digit and one of
            // @$!%*?&, uses only those characters, and is at least 8 long. "Abcdef1!" passes,
            // while "Abcdef1#" fails because # is not allowed.
            Regex regex = new Regex(@"^(?=.*[a-z])(?=.*[A-Z])(?=.*\d)(?=.*[@$!%*?&])[A-Za-z\d@$!%*?&]{8,}$");

            try
            {
                // A null password makes IsMatch throw; the catch turns that into false.
                result = regex.IsMatch(password);
            }
            catch (Exception)
            {
            }

            return result;
        }
        
        public byte[] ComputeSha512Hash(string rawData)
        {
            using (SHA512 sha512Hash = SHA512.Create())
            {
                byte[] rawDataBytes = sha512Hash.ComputeHash(Encoding.UTF8.GetBytes(rawData));
                StringBuilder builder = new StringBuilder();

                foreach (var b in rawDataBytes)
                {
                    builder.Append(b.ToString("x2"));
                }
                // Returns the raw 64-byte digest, not the hex text built above.
                return rawDataBytes;
            }
        }
        public bool VerifyPassword(string inputPassword, byte[] storedHash)
        {
            using (SHA512 sha512 = SHA512.Create())
            {
                byte[] inputHash = sha512.ComputeHash(Encoding.UTF8.GetBytes(inputPassword));
                return CompareHashes(inputHash, storedHash);
            }
        }
        private bool CompareHashes(byte[] hash1, byte[] hash2)
        {
            // Different lengths cannot match, so a stored value that is not a 64-byte SHA-512
            // digest always fails.
            if (hash1.Length != hash2.Length)
            {
                return false;
            }

            for (int i = 0; i < hash1.Length; i++)
            {
                // Returns at the first differing byte.
                if (hash1[i] != hash2[i])
                {
                    return false;
                }
            }

            return true;
        }
    }
}
