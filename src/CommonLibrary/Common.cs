/*
 * Copies an ArrayList's items, in order, into a new Object[] of equal length for use as positional
 * stored-procedure arguments; an empty list gives an empty array.
 */
using System;
using System.Collections;
using System.Data;

namespace CommonLibrary
{
    [Serializable]
    public static class Common
    {
        public static Object[] GetParameters(ArrayList parameters)
        {
            int i = 0;

            Object[] param = new Object[parameters.Count];
            //foreach on arraylist
            foreach (Object obj in parameters)
            {
                param[i] = obj;
                i++;
            }

            return param;
        }
    }
}
