/*
 * Parses a URL-like web view message into scheme, path and decoded query arguments. If the text
 * has no "://", only rawMessage is set and an error is logged.
 */
using UnityEngine;
using System.Collections.Generic;

public struct UniWebViewMessage {

  public string rawMessage { get; private set; }

  public string scheme { get; private set; }

  public string path { get; private set; }

  public Dictionary<string, string> args { get; private set; }

  public UniWebViewMessage(string rawMessage) : this() {
    this.rawMessage = rawMessage;

    string[] schemeSplit = rawMessage.Split(new string[] { "://" }, System.StringSplitOptions.None);
    if (schemeSplit.Length >= 2) {
      scheme = schemeSplit[0];
      string pathPart = string.Empty;
      // Later parts are joined with no separator, so any further "://" is dropped from the path.
      for(int i = 1; i < schemeSplit.Length; i++) {
        pathPart += schemeSplit[i];
      }

      string[] split = pathPart.Split("?"[0]);
      path = split[0].TrimEnd("/"[0]);

      args = new Dictionary<string, string>();
      if (split.Length > 1) {
        string[] parameters = split[1].Split("&"[0]);
        foreach (string p in parameters) {
          // A pair without "=" is skipped, and for "a=b=c" only "b" is kept.
          string[] pSplit = p.Split("="[0]);
          if (pSplit.Length > 1) {
            args[pSplit[0]] = WWW.UnEscapeURL(pSplit[1]);
          }
        }
      }
    } else {
      Debug.LogError("Bad url scheme. Can not be parsed to UniWebViewMessage: " + rawMessage);
    }
  }
}
