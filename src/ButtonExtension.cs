/*
 * Registers a Button click listener that passes a value, captured at registration, to the handler.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public static class ButtonExtension
{
    public static void AddEventListener<T>(this Button button, T param, Action<T> OnClick)
    {
        button.onClick.AddListener(delegate ()
        {
            OnClick(param);
        });
    }
}
