namespace IxroTra.Entity
{
	/// <summary>
	/// 实体传输接口
	/// </summary>
	public interface ITransEntity
	{
		/// <summary>
		/// 将对象转为字符串格式
		/// </summary>
		string ToString();
		/// <summary>
		/// 将对象转为不带XML头的字符串格式，用于组建最终报文的msgBody节点
		/// </summary>
		string ToMsgString();
		/// <summary>
		/// 基于消息体msgbody节点的消息体格式，转化为实体类，用于解析返回的结果
		/// </summary>
		ITransEntity FromMsgString(string msg);
	}
}
