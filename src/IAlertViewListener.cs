/// <summary>
/// Callback contract with two methods, each taking a string, for alert button clicks.
/// </summary>
public interface IAlertViewListener
    {
        void onAlertButtonClicked(string s);
        void onAlertNegativeButtonClicked(string s);
    }
