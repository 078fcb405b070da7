using Sdk;

// The game's bridge to the channel SDK (stubs/Sdk): analytics, level and ad calls, channel switches,
// the about texts and payments.
public class SystemCaller : SingletonNoMono<SystemCaller>
{
	public void OnEvent(string type, string name, string value)
	{
		Channel.Event(type, name, value);
	}

	public void StartLevel(string level)
	{
		Channel.Event("level", "start", level);
	}

	public void FailLevel(string level)
	{
		Channel.Event("level", "fail", level);
	}

	public void DisplayADNotify(string place)
	{
		Channel.Ad(place, true);
	}

	public void HideADNotify(string place)
	{
		Channel.Ad(place, false);
	}

	// Asks the channel to pay for a gift or shop item; unpaid unless a test set Sdk.Channel.TestPaid.
	public bool Pay(int id)
	{
		return Channel.Pay(id.ToString());
	}

	public string AboutInfo()
	{
		return Channel.Text("About");
	}

	public object StateMent_Function()
	{
		return Channel.Text("StateMent");
	}

	public int Buy_Function() { return Channel.Switch("Buy"); }
	public int EAni_Function() { return Channel.Switch("EAni"); }
	public int PublishMentGame() { return Channel.Switch("PublishMentGame"); }
	public int ShowTip_Function() { return Channel.Switch("ShowTip"); }
	public int ShowTipHD_Function() { return Channel.Switch("ShowTipHD"); }
	public int DropC_Function() { return Channel.Switch("DropC"); }
	public int Customneeds_Function() { return Channel.Switch("Customneeds"); }
	public int OSneeds_Function() { return Channel.Switch("OSneeds"); }
}
