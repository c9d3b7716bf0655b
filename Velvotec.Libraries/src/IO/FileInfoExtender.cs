/*
 * Adds a negated existence check for FileInfo that throws on a null receiver instead of returning
 * a result.
 */
using System;
using System.IO;

namespace Velvotec.Libraries.IO {

    /**
     * パス拡張メソッド.
     */
    public static class FileInfoExtender {

        /**
         * 存在しない場合はTRUE.
         * @param  anInfo ファイル情報
         * @return true/false
         * @exception System.InvalidOperationException 不正な状態です。
         */
        public static bool IsNotExists(this FileInfo anInfo) {
            if (ObjectExtender.IsNull(anInfo)) {
                throw new InvalidOperationException("null 参照です。");
            }

            // Exists reflects the state last cached by this FileInfo.
            return !anInfo.Exists;
        }
    }
}
