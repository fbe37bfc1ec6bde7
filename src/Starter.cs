/*
 * Forwards an init flag to the Slider on the same object when isSlider is set: true readies the
 * ball and false resets it. With isSlider clear, Init does nothing.
 */
using UnityEngine;

public class Starter : MonoBehaviour {


    public bool isSlider;

    bool ready;

    public void Init(bool r)
    {
        ready = r;
        ChooseTool();
    }

    void ChooseTool()
    {
        if (isSlider)
            Slider();
    }

    void Slider()
    {
        if (ready)
            GetComponent<Slider>().Ready();
        else
            GetComponent<Slider>().Reset();
    }
}
