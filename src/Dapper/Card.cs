/*
 * Holds one card record with an amount, a public and a private text, and a QQ and time that may
 * each be null.
 */
using System;

namespace Dapper
{
    internal sealed class Card
    {
        public Card() { }
        [Key]
        public Int64 Id { get; set; }
        public Decimal Amount { get; set; }
        public String Public { get; set; }
        public String Private { get; set; }
        public Int64? QQ { get; set; }
        public DateTime? Time { get; set; }
    }
}
