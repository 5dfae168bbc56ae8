/*
 * Runs the two gathering passes from the console, pausing for Enter before each one so the user
 * can log on again after the workstation locks.
 */
using System;
using VelvoZa;

namespace VelvoZa
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("TELLEDEX SL ログ収集");
            Console.WriteLine("1. ログ収集のためにロック画面を表示します。その際、現在のユーザーで再ログオンしてください。");
            Console.WriteLine("処理を続行する場合はエンターキーを押してください。");
            Console.ReadLine();

            var gather = new LogGather();
            gather.prepareLogging();
            Console.WriteLine("ロックします…");
            gather.lockSystem();
            Console.WriteLine("ログオフ等してください");
            Console.WriteLine("2. ログ取得を開始します。エンターキーを押してください。");
            Console.ReadLine();
            Console.WriteLine("ログ取得開始…");
            
            // The second pass reuses the most recently accessed working folder instead of creating
            // a new one, so the first pass's backups can be restored and zipped.
            var gather2 = new LogGather(Common.GetTemporaryDirectoryResume());
            string zipFileName = gather2.gatherLogs();
            Console.WriteLine("3. 処理を完了しました。出力ファイル {0} を送付してください。", zipFileName);
            Console.ReadLine();
        }
    }
}
