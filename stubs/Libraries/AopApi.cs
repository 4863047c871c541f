// Stand-in for the Alipay SDK (Aop.Api) and the payment gateway behind it, which can't be had
// here. It is not the real service and makes no network call: a precreate is always accepted and
// answered with a QR address made from the order number; a query answers that the buyer has not
// paid, until a test marks the order paid with DefaultAopClient.MarkPaid.
using System.Collections.Generic;
using System.Web.Script.Serialization;
using Aop.Api.Request;
using Aop.Api.Response;

namespace Aop.Api
{
    public abstract class AopResponse
    {
        /// <summary>
        /// "10000" when the gateway took the request.
        /// </summary>
        public string Code { get; set; }

        public string Msg { get; set; }
    }

    public interface IAopRequest<T> where T : AopResponse
    {
        /// <summary>
        /// The request's parameters as JSON.
        /// </summary>
        string BizContent { get; set; }
    }

    public interface IAopClient
    {
        T Execute<T>(IAopRequest<T> request) where T : AopResponse;
    }

    public class DefaultAopClient : IAopClient
    {
        static readonly Dictionary<string, decimal> Orders = new Dictionary<string, decimal>();
        static readonly HashSet<string> Paid = new HashSet<string>();

        public DefaultAopClient(string serverUrl, string appId, string privateKeyPem)
        {
        }

        /// <summary>
        /// For tests: the buyer of this order has paid.
        /// </summary>
        public static void MarkPaid(string outTradeNo)
        {
            lock (Orders) Paid.Add(outTradeNo);
        }

        public T Execute<T>(IAopRequest<T> request) where T : AopResponse
        {
            var content = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(request.BizContent ?? "{}");
            string order = content.ContainsKey("out_trade_no") ? content["out_trade_no"].ToString() : "";
            lock (Orders)
            {
                if (request is AlipayTradePrecreateRequest)
                {
                    Orders[order] = decimal.Parse(content["total_amount"].ToString());
                    return (T)(object)new AlipayTradePrecreateResponse { Code = "10000", Msg = "Success", OutTradeNo = order, QrCode = "https://qr.alipay.com/" + order };
                }
                if (!Orders.ContainsKey(order))
                {
                    return (T)(object)new AlipayTradeQueryResponse { Code = "40004", Msg = "Business Failed", OutTradeNo = order, TradeStatus = "TRADE_NOT_EXIST" };
                }
                return (T)(object)new AlipayTradeQueryResponse
                {
                    Code = "10000",
                    Msg = "Success",
                    OutTradeNo = order,
                    BuyerLogonId = "buyer@" + order,
                    TotalAmount = Orders[order].ToString("0.00"),
                    TradeStatus = Paid.Contains(order) ? "TRADE_SUCCESS" : "WAIT_BUYER_PAY"
                };
            }
        }
    }
}

namespace Aop.Api.Request
{
    public class AlipayTradePrecreateRequest : IAopRequest<AlipayTradePrecreateResponse>
    {
        public string BizContent { get; set; }
    }

    public class AlipayTradeQueryRequest : IAopRequest<AlipayTradeQueryResponse>
    {
        public string BizContent { get; set; }
    }
}

namespace Aop.Api.Response
{
    public class AlipayTradePrecreateResponse : AopResponse
    {
        public string OutTradeNo { get; set; }

        /// <summary>
        /// The address the buyer's QR code encodes.
        /// </summary>
        public string QrCode { get; set; }
    }

    public class AlipayTradeQueryResponse : AopResponse
    {
        public string OutTradeNo { get; set; }

        /// <summary>
        /// WAIT_BUYER_PAY until the buyer pays, then TRADE_SUCCESS.
        /// </summary>
        public string TradeStatus { get; set; }

        public string TotalAmount { get; set; }

        /// <summary>
        /// The buyer's account, once they have scanned the code.
        /// </summary>
        public string BuyerLogonId { get; set; }
    }
}

namespace Aop.Api.Parser
{
    /// <summary>
    /// Names the JSON field a response property is read from.
    /// </summary>
    public sealed class AopAttribute { }
}
