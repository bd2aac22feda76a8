/*
 * Two-page tutorial panel. It shows child 0 first, switches to child 1 on the first button click,
 * and hides itself on the second click. While it is up, it holds the ball controller's TouchState
 * at Done, and it sets Standby when it closes.
 */
using UnityEngine;

public class tutorial : MonoBehaviour
{
    bool State;
    public Ball_st ctl;
    private void OnEnable()
    {
        State = true;
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(1).gameObject.SetActive(false);
        ctl.TouchState = Ball_st.State.Done;
    }
    void Start()
    {
        State = true;
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(1).gameObject.SetActive(false);
        ctl.TouchState = Ball_st.State.Done;
    }
    public void ClickButton()
    {
        const bool TurnOn = true;
        const bool TurnOff = false;

        switch (State)
        {
            case TurnOn:
                transform.GetChild(0).gameObject.SetActive(false);
                transform.GetChild(1).gameObject.SetActive(true);
                State = false;
                ctl.TouchState = Ball_st.State.Done;
                break;
            case TurnOff:
                // Hiding the panel resets nothing on the pages; OnEnable returns them to page one
                // when the panel is shown again.
                this.gameObject.SetActive(false);
                State = true;
                ctl.TouchState = Ball_st.State.Standby;
                break;
        }
    }
}
