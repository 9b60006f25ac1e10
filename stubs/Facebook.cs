// Stand-in for the Facebook SDK (Facebook.Unity: FB.Canvas.Pay answers unpaid, a cancelled result) and its
// sample base Facebook.Unity.Example.MenuBase (draws GetGui from OnGUI, keeps the last result's text).
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string RawResult { get; }
        bool Cancelled { get; }
        string Error { get; }
    }

    public interface IPayResult : IResult { }

    class PayResult : IPayResult
    {
        public string RawResult { get; set; }
        public bool Cancelled => true;
        public string Error => null;
    }

    public static class FB
    {
        public static class Canvas
        {
            public static void Pay(string product, string action, int quantity, int? quantityMin, int? quantityMax,
                string requestId, string pricepointId, string testCurrency, FacebookDelegate<IPayResult> callback)
            {
                // The callback runs synchronously inside Pay, before Pay returns, whereas the
                // Facebook SDK answers only after its payment dialog has closed.
                callback?.Invoke(new PayResult { RawResult = "{\"product\":\"" + product + "\",\"action\":\"" + action + "\",\"quantity\":" + quantity + ",\"cancelled\":true}" });
            }
        }
    }
}

namespace Facebook.Unity.Example
{
    public abstract class MenuBase : MonoBehaviour
    {
        public string LastResponse { get; protected set; } = string.Empty;

        protected abstract void GetGui();

        protected void OnGUI() => GetGui();

        protected void LabelAndTextField(string label, ref string text)
        {
            GUILayout.Label(label);
            text = GUILayout.TextField(text);
        }

        protected bool Button(string label) => GUILayout.Button(label);

        protected void HandleResult(IResult result)
        {
            LastResponse = result == null ? "Null Response" : result.Cancelled ? "Cancelled Response:\n" + result.RawResult
                : !string.IsNullOrEmpty(result.Error) ? "Error Response:\n" + result.Error : "Success Response:\n" + result.RawResult;
            Debug.Log(LastResponse);
        }
    }
}
