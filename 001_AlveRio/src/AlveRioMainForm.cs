using System.Windows.Forms;
using AlveRio.Properties;
using Newtonsoft.Json.Linq;

namespace AlveRio
{
    /// <summary>
    /// コールバック関数の定義（タイムラインのみ）
    /// </summary>
    /// <param name="obj">ツイートのJSON配列</param>
    //! オーバーロードを使用すると指定したコールバック関数が無効になるため一意の名称を使用する
    public delegate void AlveRioThreadCallback(JObject obj);

    /// <summary>
    /// コールバック関数の定義
    /// </summary>
    /// <param name="obj">リプライ、DM、フォロー、フォロワー、リスト、お気に入りのJSON配列</param>
    //! オーバーロードを使用すると指定したコールバック関数が無効になるため一意の名称を使用する
    public delegate void AlveRioThreadCallback2(JArray obj);
}
