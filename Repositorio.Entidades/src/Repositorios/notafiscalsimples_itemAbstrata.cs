using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;
using Repositorio.Entidades;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Pricing helpers for a note item; each one changes the item passed in and returns that same
    /// object.
    /// </summary>
    public abstract class notafiscalsimples_itemAbstrata
    {
        /// <summary>
        /// Copies only the note sequence; the other key parts of the item are left as they are.
        /// </summary>
        public notafiscalsimples_item buscaSequencia(notafiscalsimples_item pPreNotaItem, notafiscalsimples  pNota) 
        {
            pPreNotaItem.sequencia = pNota.sequencia;
            return pPreNotaItem;
        }
        /// <summary>
        /// Copia do item da pré-nota as chaves, o produto e a quantidade; os valores vêm dos
        /// cálculos com ou sem desconto.
        /// </summary>
        public notafiscalsimples_item TransformaPreItemEmNotaFiscalSimplesItem(notafiscalsimples_item pPreNotaItem, pre_notafiscalsimples_item pPreItem, pre_notafiscalsimples pPreNota)
        {
            pPreNotaItem.grupo = pPreItem.grupo;
            pPreNotaItem.empresa = pPreItem.empresa;
            pPreNotaItem.filial = pPreItem.filial;
            pPreNotaItem.unidade = pPreItem.unidade;
            pPreNotaItem.diferenciadorsequencia = pPreItem.diferenciadorsequencia;
            pPreNotaItem.sequenciaitem = pPreItem.sequenciaitem;
            pPreNotaItem.produto = pPreItem.produto;
            pPreNotaItem.grupoproduto = pPreItem.grupoproduto;
            pPreNotaItem.subgrupoproduto = pPreItem.subgrupoproduto;
            pPreNotaItem.basepara = pPreItem.basepara;
            pPreNotaItem.reduzido = pPreItem.reduzido;
            pPreNotaItem.centrocusto = pPreItem.centrocusto;
            pPreNotaItem.tipocombustivel = pPreItem.tipocombustivel;
            pPreNotaItem.bombacombustivel = pPreItem.bombacombustivel;
            pPreNotaItem.complementodescricaoproduto = pPreItem.complementodescricaoproduto;
            pPreNotaItem.quantidade = pPreItem.quantidade;
            pPreNotaItem.quantidadeestoque = pPreItem.quantidade;
            return pPreNotaItem;
        }
        /// <summary>
        /// Preenche os campos obrigatórios que o arquivo não traz (2 = não).
        /// </summary>
        public notafiscalsimples_item atribuiValoresPadrao(notafiscalsimples_item pPreNotaItem)
        {
            pPreNotaItem.dtinc = DateTime.Now;
            pPreNotaItem.valordesconto = pPreNotaItem.valordesconto ?? 0;
            pPreNotaItem.percdesconto = pPreNotaItem.percdesconto ?? 0;
            pPreNotaItem.compoesomentecustoacertoviagem = pPreNotaItem.compoesomentecustoacertoviagem ?? 2;
            pPreNotaItem.combustivelrefrigeracaopara = 2;
            pPreNotaItem.ratearcentrocusto = 2;
            return pPreNotaItem;
        }
        /// <summary>
        /// Completa base, reduzido e centro de custo vazios com os parâmetros do fornecedor por
        /// tipo de documento.
        /// </summary>
        public notafiscalsimples_item atribuiValoresCadVinParamTipDoc(notafiscalsimples_item pPreNotaItem, cadastro_vinculo_parametrotipodocumento pParametro)
        {
            pPreNotaItem.basepara = pPreNotaItem.basepara ?? pParametro.baseparaimportacaopedagio;
            pPreNotaItem.reduzido = pPreNotaItem.reduzido ?? pParametro.reduzidoimportacaopedagio;
            pPreNotaItem.centrocusto = pPreNotaItem.centrocusto ?? pParametro.centrocustoimportacaopedagio;
            return pPreNotaItem;
        }
        /// <summary>
        /// Picks the larger of the pre-note unit price and pubrad; when the two are equal, pubrad
        /// is used.
        /// </summary>
        public notafiscalsimples_item calculaValoresSemDesconto(pre_notafiscalsimples pPreNota, notafiscalsimples_item pPreNotaItem, notafiscalsimples pNota, decimal pCambio) 
        {
            if (pPreNota.valorunitario > pPreNota.pubrad)
            {
                pPreNotaItem = this.calculaValoresComValorUnitMaior(pPreNota, pPreNotaItem, pNota, pCambio);   
            }
            else
            {
                // pNota is not needed on this path, since no note discount is added.
                pPreNotaItem = this.calculaValoresComPubRadMaior(pPreNota, pPreNotaItem, pCambio);
            }
            return pPreNotaItem;    
        }
        /// <summary>
        /// Always uses pubrad as the unit price, whatever the pre-note unit price is.
        /// </summary>
        public notafiscalsimples_item calculaValoresComDesconto(pre_notafiscalsimples pPreNota, notafiscalsimples_item pPreNotaItem, decimal pCambio)
        {
            pPreNotaItem = this.calculaValoresComPubRadMaior(pPreNota, pPreNotaItem, pCambio);
            return pPreNotaItem;
        }
        /// <summary>
        /// The note discount is added back into the total, so the stored total is the value before
        /// discount.
        /// </summary>
        private notafiscalsimples_item calculaValoresComValorUnitMaior(pre_notafiscalsimples pPreNota, notafiscalsimples_item pPreNotaItem, notafiscalsimples  pNota, decimal pCambio) 
        {
            pPreNotaItem.valorunitario = pPreNota.valorunitario.Value;
            // Throws if the pre-note total is null, because of .Value; a null note discount counts
            // as zero.
            pPreNotaItem.valortotal = pPreNota.valortotal.Value+(pNota.valordesconto ?? 0);
            // Example: unit 10 at rate 5.2 gives 52; a null unit price gives null here instead of
            // an error.
            pPreNotaItem.valorunitariomoedautilizada = pPreNota.valorunitario * pCambio;
            pPreNotaItem.valortotalmoedautilizada = (pPreNota.valortotal + (pNota.valordesconto ?? 0)).Value * pCambio; 
            
            return pPreNotaItem;
        }
        private notafiscalsimples_item calculaValoresComPubRadMaior(pre_notafiscalsimples pPreNota, notafiscalsimples_item pPreNotaItem, decimal pCambio) 
        {
            // Throws if pubrad or the pre-note total is null, before any field has been written.
            pPreNotaItem.valorunitario = pPreNota.pubrad.Value;
            pPreNotaItem.valortotal = pPreNota.valortotal.Value;
            // The unit price is pubrad, yet the total is the pre-note total as is, not pubrad
            // times the quantity.
            pPreNotaItem.valorunitariomoedautilizada = pPreNota.pubrad * pCambio;
            pPreNotaItem.valortotalmoedautilizada = pPreNota.valortotal * pCambio; 
            return pPreNotaItem;
        }
    }
}
