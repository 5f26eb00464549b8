using System.Collections.Generic;

namespace NCMB
{
    /// <summary>
    /// エラー結果を受け取るコールバッククラスです.
    /// エラー情報を含んだ結果が返されます.
    /// </summary>
    /// <param name="error">エラー情報。成功時にはnull</param>
    public delegate void NCMBCallback(NCMBException error);

    /// <summary>
    /// Get用コールバッククラスです.
    /// 通信成功時にClassを,失敗時にエラー情報を含んだ結果が返される.
    /// </summary>
    /// <param name="obj">GetメソッドのClass</param>
    /// <param name="error">エラー情報。成功時にはnull</param>
    public delegate void NCMBGetCallback<T>(T obj,NCMBException error);

    /// <summary>
    /// Find用コールバッククラスです.
    /// 通信成功時に要素を格納したリストを,
    /// 失敗時にエラー情報を含んだ結果が返される.
    /// </summary>
    /// <param name="objects">検索結果のリスト</param>
    /// <param name="error">エラー情報。成功時にはnull</param>
    public delegate void NCMBQueryCallback<T>(List<T> objects,NCMBException error);

    /// <summary>
    /// Count用コールバッククラスです.
    /// 通信成功時にカウント件数を,
    /// 失敗時にエラー情報を含んだ結果が返される.
    /// </summary>
    /// <param name="count">カウント件数</param>
    /// <param name="error">エラー情報。成功時にはnull</param>
    public delegate void NCMBCountCallback(int count,NCMBException error);

    /// <summary>
    /// ファイル取得のコールバッククラス
    /// </summary>
    /// <param name="data">受信したByte列</param>
    /// <param name="error">エラー情報。成功時にはnull</param>
    public delegate void NCMBGetFileCallback(byte[] data,NCMBException error);

    /// <summary>
    /// Same parameters as NCMBGetFileCallback: the received bytes and an error.
    /// </summary>
    public delegate void NCMBExecuteScriptCallback(byte[] data,NCMBException error);
}
