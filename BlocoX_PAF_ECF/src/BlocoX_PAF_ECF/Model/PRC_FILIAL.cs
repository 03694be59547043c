/*
 * Plain data holder for one cd_filial row: cd_emp, uf, registration numbers, contact and address
 * fields, cd_cid, and ICMS and Simples Nacional rates and flags. The auto-properties store values
 * as given and run no validation.
 */
using BlocoX_PAF_ECF.View;
using PDVNFCe.Basicos;
using System.ComponentModel.DataAnnotations;
using System.Windows.Forms;

namespace BlocoX_PAF_ECF.Model
{
    public class PRC_FILIAL
    {
        public PRC_FILIAL() { }

        //:::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::
        // Prc_filial
        //-------------------------------------------------------------
        public int cd_emp { get; set; }
        /// <summary>
        /// Only cd_filial carries [Key], so code reading these attributes sees it as the sole key
        /// even though cd_emp sits beside it; [Required] on an int always passes.
        /// </summary>
        [Key]
        [Required]
        public int cd_filial { get; set; }
        public string uf { get; set; }
        public bool selecao { get; set; }
        public string cgc { get; set; }
        public string rz_filial { get; set; }
        public string nm_fant { get; set; }
        public string insc_est { get; set; }
        public string insc_muni { get; set; }
        public string tel { get; set; }
        public long cd_cid { get; set; }
        public string cep { get; set; }
        public string bairro { get; set; }
        public string end_filial { get; set; }
        public string complemento { get; set; }
        public double aliq_icms { get; set; }
        public int flag_micro_empresa { get; set; }
        public int cd_regime_trib_sn { get; set; }
        public double perc_icms_simples_nacional { get; set; }
        //-------------------------------------------------------------
    }
}
