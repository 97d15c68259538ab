/*
 * Builds a WWWForm from an object's public properties by reflection, adding each non-null value as
 * a field named after its property, using ToString.
 */
using System;
using System.Reflection;
using UnityEngine;

public class WWWFormHelper
{
    public static WWWForm GetForm(object obj)
    {
        WWWForm form = new WWWForm();
        Type type = obj.GetType();
        PropertyInfo[] infos = type.GetProperties();
        foreach (var info in infos)
        {
            if (info.GetValue(obj, null) != null)
            {
                form.AddField(info.Name, info.GetValue(obj, null).ToString());
            }
        }
        return form;
    }
}
