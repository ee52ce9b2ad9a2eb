/*
 * Downloads a page with WebRequest, reads its body as UTF-8 text and passes it with the mask to
 * UrlSpider, returning the URIs its Parse yields.
 */
using System; using System.IO; using System.Net; using System.Text; using System.Collections.Generic;
namespace DordeNia.DownloadManager.Network { public sealed class HtmlPageScanner {
/// <summary>
/// A WebException makes Scan return null and puts its message in Error, so callers check for null
/// first.
/// </summary>
public HtmlPageScanner(){} public IEnumerable<Uri> Scan(Uri page, string mask) {string data=null; try{WebRequest w=WebRequest.Create(page); WebResponse r=w.GetResponse(); using(StreamReader s=new StreamReader(r.GetResponseStream(),Encoding.UTF8)){data=s.ReadToEnd();}} catch(WebException e){Error=e.Message;return null;} UrlSpider spider=new UrlSpider(new string[0]); spider.Mask=mask; return spider.Parse(page,data);}
public string Error { get; private set; }
} }
