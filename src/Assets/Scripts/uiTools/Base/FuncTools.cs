/*
 * Counts up from 0 until it finds a free key, so keys {0, 1, 3} give 2 and an empty dictionary
 * gives 0.
 */
using System.Collections.Generic;

namespace funcTools
{
    public class FuncTools
    {
        /// <summary>
        /// 获取字典中未使用的最小ID（从0开始）
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dictionary"></param>
        /// <returns></returns>
        public static int GetIntDictionaryEmptyId<T>(Dictionary<int, T> dictionary)
        {
            int id = 0;
            while (dictionary.ContainsKey(id))
            {
                id++;
            }
            return id;
        }
    }
}
