/*
 * Keeps statuses in a list capped at the constructor's size, trimming after each add so the count
 * does not pass that cap. AddFirst and AddTail discard from the end opposite where they add, while
 * InsertAt and AddRange trim the tail. Reads return null for an empty list or an index at or past
 * the count.
 */
using System;
using System.Collections.Generic;

namespace AlveRio
{
    public class StreamStatusList
    {
        private List<StreamStatus> list;
        private int num;      //リストに保存する最大件数

        public int Count {
            get { return list.Count; }
        }

        public int MaxSize
        {
            get { return num; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="maxSize"></param>
        public StreamStatusList(int maxSize)
        {
            list = new List<StreamStatus>();
            num = maxSize;
        }

        /// <summary>
        /// StreamStatusをリストの先頭に追加する
        /// </summary>
        /// <param name="status"></param>
        public void AddFirst(StreamStatus status)
        {
            if (status != null)
            {
                list.Insert(0, status);
                if (list.Count > num)
                {
                    // With a cap of 3 and three items held, the new item lands at index 0 and
                    // RemoveRange(3, 1) drops the one that was last.
                    list.RemoveRange(num, list.Count - num);
                }
            }
        }

        /// <summary>
        /// StreamStatusをリストの末尾につける
        /// </summary>
        /// <param name="status"></param>
        public void AddTail(StreamStatus status)
        {
            if (status != null)
            {
                list.Add(status);
                if (list.Count > num)
                {
                    // Trims the front, opposite the append; a cap of 0 leaves the list empty after
                    // either add.
                    list.RemoveRange(0, list.Count - num);
                }
            }
        }

        /// <summary>
        /// StreamStatusをリストから先頭を削除する
        /// </summary>
        public void RemoveFirst()
        {
            if (list.Count > 0)
            {
                list.RemoveAt(0);
            }
        }

        /// <summary>
        /// StreamStatusをリストから末尾を削除する
        /// </summary>
        public void RemoveTail()
        {
            if (list.Count > 0)
            {
                list.RemoveAt(list.Count - 1);
            }
        }

        /// <summary>
        /// StreamStatusをリストからi番目のアイテムを取得する。
        /// </summary>
        /// <param name="i"></param>
        /// <returns>存在しなければNULLを返す</returns>
        public StreamStatus GetAt(int i)
        {
            if (i < list.Count)
            {
                if ( list[i] != null)
                {
                    return list[i];
                }
                // A null slot drops every null entry, so later indices shift down and GetAt(i) can
                // then return a different item.
                list.RemoveAll(status => status == null);
                return null;
            }
            return null;
        }

        /// <summary>
        /// StreamStatusをリストからi番目のステータスを削除する
        /// </summary>
        /// <param name="i"></param>
        public void RemoveAt(int i)
        {
            if (i < list.Count)
            {
                list.RemoveAt(i);
            }
        }

        /// <summary>
        /// StreamStatusをリストにi番目に挿入する
        /// </summary>
        /// <param name="i"></param>
        /// <param name="status"></param>
        public void InsertAt(int i, StreamStatus status)
        {
            // Only an index below Count inserts, so an index equal to Count adds nothing while the
            // trim still runs. The status is not checked for null.
            if (i < list.Count)
            {
                list.Insert(i, status);
            }
            if (list.Count > num)
            {
                list.RemoveRange(num, list.Count - num);
            }
        }

        /// <summary>
        /// StreamStatusのリストから先頭を取得する
        /// </summary>
        /// <returns></returns>
        public StreamStatus GetFirst()
        {
            if (list.Count > 0)
            {
                return list[0];
            }
            return null;
        }

        /// <summary>
        /// StreamStatusのリストから末尾を取得する
        /// </summary>
        /// <returns></returns>
        public StreamStatus GetLast()
        {
            if (list.Count > 0)
            {
                return list[list.Count - 1];
            }
            return null;
        }

        /// <summary>
        /// StreamStatusのリストを初期化する
        /// </summary>
        public void Clear()
        {
            list.Clear();
        }

        /// <summary>
        /// StreamStatusのリストを末尾に追加する
        /// </summary>
        /// <param name="addlist"></param>
        public void AddRange(StreamStatusList addlist)
        {
            for (int i = 0; i < addlist.Count; i++)
            {
                // A null slot in addlist adds null here and makes GetAt compact addlist during the
                // loop.
                list.Add(addlist.GetAt(i));
            }
            if (list.Count > num)
            {
                // Trims the tail, so held items win over added ones: cap 3, two held plus two
                // added gives four, and RemoveRange(3, 1) drops the second added item.
                list.RemoveRange(num, list.Count - num);
            }
        }

        /// <summary>
        /// StreamStatusのリストを取得する
        /// </summary>
        /// <returns></returns>
        public List<StreamStatus> GetList()
        {
            // Returns the backing list itself, so changes made through it reach this object
            // untrimmed.
            return list;
        }
    }
}
