/*
 * Holds one record keyed by cd_emp, cd_filial, cd_ctr and cd_cx, with a reference date, receipt
 * number, status codes, file type, last message and an XML text. Each setter first passes the
 * incoming value to Validator.ValidateProperty under its own property name and only then stores it
 * in the private backing field. If validation throws, the field keeps its old value. Setting
 * sts_ultimo_env also writes sts_ultimo through its property, so the two stay equal. Writing
 * sts_ultimo alone leaves sts_ultimo_env unchanged.
 */
using BlocoX_PAF_ECF.View;
using PDVNFCe.Basicos;
using System;
using System.ComponentModel.DataAnnotations;
using System.Windows.Forms;

namespace BlocoX_PAF_ECF.Model
{
    public class EST_FISCO_ENV
    {
        public EST_FISCO_ENV() { }

        //===================================================    
        // Variáveis
        //-------------------------------------------------
        public static string _FieldID = "cd_ctr"; 

        private long    _cd_cx;
        private long    _cd_emp;
        private long    _cd_filial;
        private long    _cd_ctr;
        private DateTime _dt_ref;
        private string  _nr_recibo;
        private string  _sts_env;
        private string  _tp_arq;
        private int     _sts_ultimo_env;
        private string  _ultima_msg;
        private string  _xml_fisco;
        private int     _sts_ultimo;

        /// <summary>
        /// Static, so a change here is seen by every instance and by any code reading the field
        /// name; it starts as cd_ctr, one of the four key properties.
        /// </summary>
        public static string FieldID
        {
            get { return _FieldID; }
            set { _FieldID = value; }
        }

        /// <summary>
        /// [Key] on cd_emp, cd_filial, cd_ctr and cd_cx forms a composite key; [Required] always
        /// passes for a long, since a value type is never null.
        /// </summary>
        [Key]
        [Required]
        public long cd_emp
        {
            get { return _cd_emp; }
            set
            {
                // The context points at this instance with MemberName set, so Validator reads that
                // property's attributes and checks the value against the property type; a
                // ValidationException stops the assignment below.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_emp" });
                _cd_emp = value;
            }
        }

        [Key]
        [Required]
        public long cd_filial
        {
            get { return _cd_filial; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_filial" });
                _cd_filial = value;
            }
        }

        [Key]
        [Required]
        public long cd_ctr
        {
            get { return _cd_ctr; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_ctr" });
                _cd_ctr = value;
            }
        }

        [Key]
        [Required]
        public long cd_cx
        {
            get { return _cd_cx; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_cx" });
                _cd_cx = value;
            }
        }

        /// <summary>
        /// dt_ref has no validation attributes, so any DateTime, including the default, is
        /// accepted.
        /// </summary>
        public DateTime dt_ref
        {
            get { return _dt_ref; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "dt_ref" });
                _dt_ref = value;
            }
        }

        /// <summary>
        /// No attributes on the string properties, so null and empty strings pass validation and
        /// are stored as given.
        /// </summary>
        public string nr_recibo
        {
            get { return _nr_recibo; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nr_recibo" });
                _nr_recibo = value;
            }
        }

        public string sts_env
        {
            get { return _sts_env; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "sts_env" });
                _sts_env = value;
            }
        }

        public string tp_arq
        {
            get { return _tp_arq; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "tp_arq" });
                _tp_arq = value;
            }
        }

        public int sts_ultimo_env
        {
            get { return _sts_ultimo_env; }
            set
            {
                // Validation runs before either field is touched, so a rejected value changes
                // neither status.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "sts_ultimo_env" });
                _sts_ultimo_env = value;
                // Goes through the sts_ultimo property, so the value is validated a second time
                // under that name before _sts_ultimo is set.
                sts_ultimo      = value;
            }
        }

        public string ultima_msg
        {
            get { return _ultima_msg; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "ultima_msg" });
                _ultima_msg = value;
            }
        }

        public string xml_fisco
        {
            get { return _xml_fisco; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "xml_fisco" });
                _xml_fisco = value;
            }
        }

        /// <summary>
        /// Also written by the sts_ultimo_env setter; setting it here does not flow back to
        /// _sts_ultimo_env.
        /// </summary>
        public int sts_ultimo
        {
            get { return _sts_ultimo; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "sts_ultimo" });
                _sts_ultimo = value;
            }
        }

        //-------------------------------------------------
    }//fim
}
