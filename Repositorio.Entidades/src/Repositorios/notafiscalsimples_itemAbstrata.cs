/*
 * Fills a simple-note item from a pre-note item and its pre-note header, one step per public
 * method. Each step sets fields on the item passed in and returns it, so the steps can be chained.
 * Keys, product and quantity are copied first. The price step then picks between the pre-note unit
 * price and pubrad, and converts both to the used currency with the given exchange rate. Defaults
 * and the supplier parameters only fill what is still null, so they belong after the copy, which
 * overwrites every field it touches.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;
using Repositorio.Entidades;

namespace Repositorio.Entidades.Repositorios
{
    public abstract class notafiscalsimples_itemAbstrata
    {
        /// <summary>
        /// Copies the note header's sequencia onto the item so the item points to its note; nothing
        /// is looked up.
        /// </summary>
        public notafiscalsimples_item buscaSequencia(notafiscalsimples_item pNotaItem, notafiscalsimples  pNota) 
        {
            pNotaItem.sequencia = pNota.sequencia;
            return pNotaItem;
        }
        /// <summary>
        /// Copia do item da pré-nota as chaves, o produto e a quantidade; os valores vêm dos
        /// cálculos com ou sem desconto.
        /// </summary>
        public notafiscalsimples_item TransformaPreItemEmNotaFiscalSimplesItem(notafiscalsimples_item pNotaItem, pre_notafiscalsimples_item pPreItem, pre_notafiscalsimples pPreNota)
        {
            pNotaItem.grupo = pPreItem.grupo;
            pNotaItem.empresa = pPreItem.empresa;
            pNotaItem.filial = pPreItem.filial;
            pNotaItem.unidade = pPreItem.unidade;
            pNotaItem.diferenciadorsequencia = pPreItem.diferenciadorsequencia;
            pNotaItem.sequenciaitem = pPreItem.sequenciaitem;
            pNotaItem.produto = pPreItem.produto;
            pNotaItem.grupoproduto = pPreItem.grupoproduto;
            pNotaItem.subgrupoproduto = pPreItem.subgrupoproduto;
            pNotaItem.basepara = pPreItem.basepara;
            pNotaItem.reduzido = pPreItem.reduzido;
            pNotaItem.centrocusto = pPreItem.centrocusto;
            pNotaItem.tipocombustivel = pPreItem.tipocombustivel;
            pNotaItem.bombacombustivel = pPreItem.bombacombustivel;
            pNotaItem.complementodescricaoproduto = pPreItem.complementodescricaoproduto;
            pNotaItem.quantidade = pPreItem.quantidade;
            // Stock quantity gets the same pre-item quantity, so both start out equal.
            pNotaItem.quantidadeestoque = pPreItem.quantidade;
            return pNotaItem;
        }
        /// <summary>
        /// Preenche os campos obrigatórios que o arquivo não traz (2 = não).
        /// </summary>
        public notafiscalsimples_item atribuiValoresPadrao(notafiscalsimples_item pNotaItem)
        {
            // dtinc is overwritten with the local time on every call. The three nullable fields
            // below keep any value already set, while the last two are always forced to 2.
            pNotaItem.dtinc = DateTime.Now;
            pNotaItem.valordesconto = pNotaItem.valordesconto ?? 0;
            pNotaItem.percdesconto = pNotaItem.percdesconto ?? 0;
            pNotaItem.compoesomentecustoacertoviagem = pNotaItem.compoesomentecustoacertoviagem ?? 2;
            pNotaItem.combustivelrefrigeracaopara = 2;
            pNotaItem.ratearcentrocusto = 2;
            return pNotaItem;
        }
        /// <summary>
        /// Completa base, reduzido e centro de custo vazios com os parâmetros do fornecedor por
        /// tipo de documento.
        /// </summary>
        public notafiscalsimples_item atribuiValoresCadVinParamTipDoc(notafiscalsimples_item pNotaItem, cadastro_vinculo_parametrotipodocumento pParametro)
        {
            // Each field takes the parameter value only when it is null, so values copied from the
            // pre-item win.
            pNotaItem.basepara = pNotaItem.basepara ?? pParametro.baseparaimportacaopedagio;
            pNotaItem.reduzido = pNotaItem.reduzido ?? pParametro.reduzidoimportacaopedagio;
            pNotaItem.centrocusto = pNotaItem.centrocusto ?? pParametro.centrocustoimportacaopedagio;
            return pNotaItem;
        }
        public notafiscalsimples_item calculaValoresSemDesconto(pre_notafiscalsimples pPreNota, notafiscalsimples_item pNotaItem, notafiscalsimples pNota, decimal pCambio) 
        {
            // Prices come from the pre-note header, not the item. With valorunitario 10.50 and
            // pubrad 10.00 the unit-price branch runs. On a tie, or if either value is null, the
            // lifted comparison is false and the pubrad branch runs.
            if (pPreNota.valorunitario > pPreNota.pubrad)
            {
                pNotaItem = this.calculaValoresComValorUnitMaior(pPreNota, pNotaItem, pNota, pCambio);   
            }
            else
            {
                pNotaItem = this.calculaValoresComPubRadMaior(pPreNota, pNotaItem, pCambio);
            }
            return pNotaItem;    
        }
        public notafiscalsimples_item calculaValoresComDesconto(pre_notafiscalsimples pPreNota, notafiscalsimples_item pNotaItem, decimal pCambio)
        {
            // Always takes pubrad as the price, whichever of the two values is greater.
            pNotaItem = this.calculaValoresComPubRadMaior(pPreNota, pNotaItem, pCambio);
            return pNotaItem;
        }
        private notafiscalsimples_item calculaValoresComValorUnitMaior(pre_notafiscalsimples pPreNota, notafiscalsimples_item pNotaItem, notafiscalsimples  pNota, decimal pCambio) 
        {
            // Example: total 100.00, note discount 5.00 and exchange rate 2 give valortotal 105.00
            // and valortotalmoedautilizada 210.00.
            pNotaItem.valorunitario = pPreNota.valorunitario.Value;
            // Throws if the pre-note total is null, because of .Value; a null note discount counts
            // as zero.
            pNotaItem.valortotal = pPreNota.valortotal.Value+(pNota.valordesconto ?? 0);
            pNotaItem.valorunitariomoedautilizada = pPreNota.valorunitario * pCambio;
            pNotaItem.valortotalmoedautilizada = (pPreNota.valortotal + (pNota.valordesconto ?? 0)).Value * pCambio; 
            
            return pNotaItem;
        }
        private notafiscalsimples_item calculaValoresComPubRadMaior(pre_notafiscalsimples pPreNota, notafiscalsimples_item pNotaItem, decimal pCambio) 
        {
            // Throws when pubrad or valortotal is null. The total is kept as is, with no note
            // discount added back, and both converted amounts are the original times pCambio.
            pNotaItem.valorunitario = pPreNota.pubrad.Value;
            pNotaItem.valortotal = pPreNota.valortotal.Value;
            pNotaItem.valorunitariomoedautilizada = pPreNota.pubrad * pCambio;
            pNotaItem.valortotalmoedautilizada = pPreNota.valortotal * pCambio; 
            return pNotaItem;
        }
    }
}
