/*
 * Animates a loading spinner. While Enabled, the fill image grows and shrinks by a fixed step each
 * frame, mirrored horizontally while it shrinks, and the dots rotate about z by a fixed angle per
 * frame. While Disabled, the fill eases back to full and the dot rotation slows toward a stop.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISpinner : MonoBehaviour
{
    /// <summary>
    /// True while the fill is growing; it starts true, so the first Enabled frames fill.
    /// </summary>
    private bool fillFlipped = true;

    [SerializeField]
	private Image SpinnerFill;

    [SerializeField]
	private GameObject SpinnerDots;

    [SerializeField]
	private float LoadSpinnerFillVelocity = 0.05f;

    [SerializeField]
	private float LoadSpinDotsAngVelocity = 0.17f;

    private RectTransform spinnerRTrans;

    private float LastLoadSpinDotsAngVelocity;

    private Vector3 spinDotsVelocity;

    [SerializeField]
    private SpinnerState state;
    public SpinnerState State
    {
        get
        {
            return this.state;
        }
        set
        {
            this.state = value;
        }
    }

    private void Awake()
    {
        this.UpdateDotsAngVelocity();
        this.spinnerRTrans = this.SpinnerFill.rectTransform;
    }

    private void Update()
    {
        if (this.state == SpinnerState.Enabled)
        {
            this.spinDotsVelocity = new Vector3(0f, 0f, this.LoadSpinDotsAngVelocity);
            if (this.fillFlipped)
            {
                // Steps are per frame, not per second: with the default 0.05, the fill goes from 0
                // to 1 in 20 frames. Image clamps fillAmount to the range 0 to 1, so both end
                // checks are reached.
                this.SpinnerFill.fillAmount = this.SpinnerFill.fillAmount + ((this.LoadSpinnerFillVelocity));
                if (this.SpinnerFill.fillAmount >= 1f)
                {
                    this.fillFlipped = false;
                    // The fill is mirrored on x while it drains, and the mirror is removed once it
                    // starts refilling.
                    this.spinnerRTrans.localScale = new Vector3(-1, 1, 1);
                }
            }
            else
            {
                this.SpinnerFill.fillAmount = this.SpinnerFill.fillAmount - ((this.LoadSpinnerFillVelocity));
                if (this.SpinnerFill.fillAmount <= 0f)
                {
                    this.fillFlipped = true;
                    this.spinnerRTrans.localScale = new Vector3(1, 1, 1);
                }
            }
        }
        else
        {
            if (this.SpinnerFill.rectTransform.localScale.x != 1)
                {
                this.spinnerRTrans.localScale = new Vector3(1, 1, 1);
            }
            // Each Disabled frame closes 5% of the remaining gap, so the fill and the dot speed
            // approach their targets without reaching them exactly.
            this.SpinnerFill.fillAmount = Mathf.Lerp(this.SpinnerFill.fillAmount, 1f, 0.05f);
            this.spinDotsVelocity = Vector3.Lerp(this.spinDotsVelocity, Vector3.zero, 0.05f);

        }
        this.SpinnerDots.transform.Rotate(this.spinDotsVelocity);
    }

    private void UpdateDotsAngVelocity()
    {
        if (this.LoadSpinDotsAngVelocity != this.LastLoadSpinDotsAngVelocity)
	    {
            this.LastLoadSpinDotsAngVelocity = this.LoadSpinDotsAngVelocity;
            this.spinDotsVelocity = new Vector3(0f, 0f, this.LoadSpinDotsAngVelocity);
        }
    }

    public enum SpinnerState
	{
        Enabled,
        Disabled
    }
}
