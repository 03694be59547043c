/*
 * Holds one record of certificate, token and SAT settings, keyed on cd_ctr and cd_filial. Each
 * setter runs Validator.ValidateProperty on the new value before storing it. If the check fails,
 * it throws ValidationException and keeps the old value. Only ativacao_sat and sign_sat carry
 * length limits, and the key properties carry Required.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PDVNFCe.ClassesBD
{
    public class PDV_CX_NFCE_CERTIFICADO
    {
        #region Column Name Constants
        /// <summary>
        /// The key column name is static and writable through both the field and FieldID, so
        /// changing it affects every reader in the process.
        /// </summary>
        public static string _FieldID = "cd_ctr";
        public static string FieldID { get=>_FieldID; set=>_FieldID=value; }
        #endregion
        private long _cd_ctr;
        [Key]
        [Required]
        public long cd_ctr
        {
            get
            {
                return _cd_ctr;
            }
            set
            {
                // MemberName must spell the property name exactly. Validator throws
                // ArgumentException when no public property has that name, so a rename without
                // updating this string makes every set fail.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_ctr" });
                _cd_ctr = value;
            }
        }

        private long _cd_filial;
        /// <summary>
        /// Both this and cd_ctr carry Key, so a record is identified by the pair of values.
        /// </summary>
        [Key]
        [Required]
        public long cd_filial
        {
            get
            {
                return _cd_filial;
            }
            set
            {
                // A long is never null, so Required here rejects no value, and zero passes.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_filial" });
                _cd_filial = value;
            }
        }

        private string _cnpj;
        public string cnpj
        {
            get
            {
                return _cnpj;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cnpj" });
                _cnpj = value;
            }
        }

        private string _uf;
        public string uf
        {
            get
            {
                return _uf;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "uf" });
                _uf = value;
            }
        }

        private string _chave;
        public string chave
        {
            get
            {
                return _chave;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "chave" });
                _chave = value;
            }
        }

        private string _licenca;
        public string licenca
        {
            get
            {
                return _licenca;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "licenca" });
                _licenca = value;
            }
        }

        private string _empresa;
        public string empresa
        {
            get
            {
                return _empresa;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "empresa" });
                _empresa = value;
            }
        }

        private string _serie;
        public string serie
        {
            get
            {
                return _serie;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "serie" });
                _serie = value;
            }
        }

        private string _pin_cert;
        public string pin_cert
        {
            get
            {
                return _pin_cert;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "pin_cert" });
                _pin_cert = value;
            }
        }

        private string _id_token;
        public string id_token
        {
            get
            {
                return _id_token;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "id_token" });
                _id_token = value;
            }
        }


        private string _csc_token;
        public string csc_token
        {
            get
            {
                return _csc_token;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "csc_token" });
                _csc_token = value;
            }
        }

        private byte[] _arq_certificado;
        public byte[] arq_certificado
        {
            get
            {
                return _arq_certificado;
            }
            set
            {
                // The setter stores the caller's array reference and the getter returns it, so
                // changes made to that array through either side change this record's contents.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "arq_certificado" });
                _arq_certificado = value;
            }
        }

        private string _pin_token;
        public string pin_token
        {
            get
            {
                return _pin_token;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "pin_token" });
                _pin_token = value;
            }
        }

        private string _ativacao_sat;
        /// <summary>
        /// A 21-character value throws ValidationException with this message and leaves the field
        /// unchanged. Twenty characters pass, and null passes because StringLength accepts null.
        /// </summary>
        [StringLength(20, ErrorMessage = "Codigo de ativação do SAT não pode conter mais que 20 caracteres.")]
        public string ativacao_sat
        {
            get
            {
                return _ativacao_sat;
            }
            set
            {
                // Validation runs before the assignment, which is what keeps a rejected value out
                // of the backing field.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "ativacao_sat" });
                _ativacao_sat = value;
            }
        }

        private int _fabricante_sat;
        public int fabricante_sat
        {
            get
            {
                return _fabricante_sat;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "fabricante_sat" });
                _fabricante_sat = value;
            }
        }

        private string _sign_sat;
        /// <summary>
        /// The same check as ativacao_sat applies with a limit of 400, so 401 characters throw and
        /// null is accepted.
        /// </summary>
        [StringLength(400, ErrorMessage = "Assinatura do SAT não pode conter mais que 400 caracteres.")]
        public string sign_sat
        {
            get
            {
                return _sign_sat;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "sign_sat" });
                _sign_sat = value;
            }
        }
    }
}
