using System.Windows.Forms;

internal sealed class TextValue
{
	private string text;
	
	public object Tag;
	
	/// <summary>
	/// 初始化 TextValue 類別的新執行個體。
	/// </summary>
	/// <param name="text">項目名稱</param>
	public TextValue(string text)
	{
		this.text = text;
	}
	
	/// <summary>
	/// 這個方法實際上是一個不允許外界初始化的方法
	/// </summary>
	private TextValue()
	{
	}
	
	/// <summary>
	/// 返回項目名稱
	/// </summary>
	/// <returns>項目名稱</returns>
	public override string ToString()
	{
		// Windows Forms list controls display items through ToString, so this text is what
		// appears.
		return this.text;
	}
}
