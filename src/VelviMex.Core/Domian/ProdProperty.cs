/*
 * Describes one input field attached to a product through ProductId: its label, hint, default,
 * options text and numeric rules. It keeps its own lowercase id instead of deriving from
 * BaseEntity.
 */
using System.ComponentModel.DataAnnotations;

namespace VelviMex.Core.Domian
{
    public class ProdProperty
    {
        public int id { get; set; }
        public int InputType { get; set; }
        public string Label { get; set; }
        public string Hint { get; set; }
        public string DefaultValue { get; set; }
        public string Options { get; set; }
        public bool AllowNegative { get; set; }
        public bool AllowDecimal { get; set; }
        public bool GroupProdBy { get; set; }
        public string FieldName { get; set; }
        /// <summary>
        /// InBuy, ForJob and InSell are ints, not bools, so each can hold more than two values.
        /// </summary>
        public int InBuy { get; set; }
        public int ForJob { get; set; }
        public int InSell { get; set; }
        public int ShowOrder { get; set; }
        public int ProductId { get; set; }
    }
}
