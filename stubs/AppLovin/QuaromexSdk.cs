// Stand-in for the channel's AppLovin ad SDK component (QuaromexSdk): an ad service, not rebuilt here.
// Only the member the project calls; it shows no ads and reports nothing.
using UnityEngine;

public class QuaromexSdk : MonoBehaviour
{
    public void initAppLovin(string userName)
    {
    }
}
