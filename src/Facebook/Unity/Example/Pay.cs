/*
 * A menu screen with a product text field and a button. Pressing the button starts a Canvas
 * payment for the entered product, with action "purchaseitem" and quantity 1. The result is handed
 * to the inherited HandleResult callback.
 */
namespace Facebook.Unity.Example
{
    internal class Pay : MenuBase
    {
        private string payProduct = string.Empty;

        protected override void GetGui()
        {
            this.LabelAndTextField("Product: ", ref this.payProduct);
            if (this.Button("Call Pay"))
            {
                this.CallFBPay();
            }

            UnityEngine.GUILayout.Space(10f);
        }

        private void CallFBPay()
        {
            FacebookDelegate<IPayResult> callback = this.HandleResult;
            // The null arguments leave the optional payment parameters unset.
            FB.Canvas.Pay(
              this.payProduct,
              "purchaseitem",
              1,
              null,
              null,
              null,
              null,
              null,
              callback);
        }
    }
}
