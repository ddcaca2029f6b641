/*
 * Wraps a Transferencia and exposes its Origem and Destino as top-level properties that read and
 * write straight through to the wrapped object, which must be set first.
 */
using System;

namespace Entity
{
    [Serializable]
    public class TransferenciaWrapper
    {
        public Transferencia Transferencia { get; set; }

        #region Propriedades para controlar o XtraGrid/ToolBar
        public Filial Origem { get { return this.Transferencia.Origem; } set { this.Transferencia.Origem = value; } }
        public Filial Destino { get { return this.Transferencia.Destino; } set { this.Transferencia.Destino = value; } }
        #endregion
    }
}
