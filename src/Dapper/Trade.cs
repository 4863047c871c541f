/*
 * Holds one trade record as settable properties: type, time, info, trade number, external id, QQ,
 * user name and id, decimal amount and status.
 */
using System;

namespace Dapper
{
    internal sealed class Trade
    {
        public Trade() { }

        [Key]
        public Int64 Id { get; set; }

        public String Type { get; set; }

        public DateTime TradeTime { get; set; }

        public String Info { get; set; }

        public String TradeNo { get; set; }

        public Int64 ExternalId { get; set; }

        public Int64 QQ { get; set; }

        public String UserName { get; set; }

        public String UserId { get; set; }

        public decimal Amount { get; set; }

        public String Status { get; set; }

    }
}
