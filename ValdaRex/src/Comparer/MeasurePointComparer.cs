/*
 * Orders MeasurePoint objects by Name in natural order: runs of digits are compared as integers
 * and every other character by its UTF-16 code, so "P2" sorts before "P10". BllHelper uses it to
 * sort the points collected from a layer.
 */
using System;

namespace ValdaRex.Comparer
{
    using ValdaRex.model;
    using System.Collections.Generic;

    public class MeasurePointComparer : IComparer<MeasurePoint>
        {
            public int Compare(MeasurePoint x, MeasurePoint y)
            {
                // Null arguments throw ArgumentException instead of being sorted to one end.
                if (x == null || y == null)
                    throw new ArgumentException("Parameters can't be null");

                String s1 = x.Name;
                String s2 = y.Name;
                char[] arr1 = s1.ToCharArray();
                char[] arr2 = s2.ToCharArray();

                int i = 0, j = 0; 
                while (i < arr1.Length && j < arr2.Length)
                {
                    // Whole runs are read only when both cursors sit on a digit, so the two
                    // cursors may then advance by different amounts.
                    if (Char.IsDigit(arr1[i]) && Char.IsDigit(arr2[j])) 
                    {
                        String str1 = "";  
                        String str2 = "";  
                        while (i < arr1.Length && Char.IsDigit(arr1[i]))  
                        {
                            str1 += arr1[i];
                            i++;
                        }
                        while (j < arr2.Length && Char.IsDigit(arr2[j]))  
                        {
                            str2 += arr2[j];
                            j++;
                        }                        
                        // Equal values written differently, such as "01" and "1", fall through and
                        // scanning continues. A run too long for int makes int.Parse throw
                        // OverflowException.
                        if (int.Parse(str1) > int.Parse(str2))
                        {
                            return 1;
                        }
                        else if (int.Parse(str1) < int.Parse(str2))
                        {
                            return -1;
                        }
                    }
                    else
                    { 
                        if (arr1[i] > arr2[j])
                        {
                            return 1;
                        }
                        else if (arr1[i] < arr2[j])
                        {
                            return -1;
                        }
                        else
                        {
                            i++;
                            j++;
                        }
                    }
                }
                // If no difference was found, the total lengths decide: "A01" against "A1" returns
                // 1.
                if (arr1.Length == arr2.Length) return 0;
                else
                {
                    return arr1.Length > arr2.Length ? 1 : -1;
                }
            }
        }
    }
