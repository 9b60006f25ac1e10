/*
 * Turns Unity input axes and buttons into move, shoot and jump requests on a
 * SpineboyBeginnerModel, which is taken from the same GameObject when left empty.
 */
using UnityEngine;

namespace Spine.Unity.Examples
{
    public class SpineboyBeginnerInput : MonoBehaviour
    {
        public SpineboyBeginnerModel model;

        void OnValidate()
        {
            if (model == null) model = GetComponent<SpineboyBeginnerModel>();
        }

        public string horizontalAxis = "Horizontal";
        public string attackButton = "Fire1";
        public string jumpButton = "Jump";

        void Update()
        {
            if (model == null) return;

            float x = Input.GetAxisRaw(horizontalAxis);
            model.TryMove(x);

            // Shooting is requested every frame the button is held, jumping only on the frame it
            // goes down.
            if (Input.GetButton(attackButton)) model.TryShoot();
            if (Input.GetButtonDown(jumpButton)) model.TryJump();
        }
    }

}
