using System;

namespace PDVNFCe.Basicos
{
    /// <summary>
    /// Exceção do sistema com a mensagem que será mostrada ao usuário.
    /// </summary>
    public class Excecao : Exception
    {
        public Excecao(string strMensagem) : base(strMensagem)
        {
        }
    }
}
