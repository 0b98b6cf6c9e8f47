/*
 * Runs HTTP GET requests one at a time from a queue. HttpGetStr escapes the URL, queues it with
 * its callback, and starts the worker coroutine only when none is running. The worker waits for
 * each request, stores the result, invokes the callback, and clears its handle once the queue is
 * empty so that a later call starts a new worker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common.Base;
using UnityEngine;
public class HttpRequest : MonoSingleton<HttpRequest>
{
    private WaitForSeconds mWaitForSeconds;
    private Queue<HttpPackage> mQueue = null;
    private Coroutine mRoutine = null;

    public void HttpGetStr(string url, Callback<HttpPackage> callback)
    {
        if (mQueue == null)
        {
            mQueue = new Queue<HttpPackage>();
        }
        HttpPackage http = new HttpPackage();
        // The queue is created lazily on the first call.
        http.Url = Uri.EscapeUriString(url);
        http.CallBack = callback;

        mQueue.Enqueue(http);

        //如果开启了线程则，直接返回,不需要开启协程
        if (mRoutine == null)
        {
            mRoutine = StartCoroutine(WaitForRequest());
        }

    }
    private IEnumerator WaitForRequest()
    {
        while (mQueue.Count > 0)
        {
            HttpPackage tempHttpPackage = mQueue.Dequeue();
            WWW www = new WWW(tempHttpPackage.Url);
            yield return www;
            // When an error is reported, Result holds the error message instead of the response
            // body.
            tempHttpPackage.Result = (www.error != null) ? www.error : www.text;
            if (tempHttpPackage.CallBack != null)
            {
                tempHttpPackage.CallBack.Invoke(tempHttpPackage);
            }

        }
        mRoutine = null;
        StopAllCoroutines();
    }

    void SSL(string cert)
    {
        // Calls a static trust method on an Android Java class with the certificate string, so it
        // only works on Android.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.dranonex.fireandice.JavaSSLHelper"))
        {
            jc.CallStatic("trust",cert);
        }
    }

    void OnDestroy()
    {
        // Stops the worker and discards queued requests, whose callbacks are then never invoked.
        StopAllCoroutines();
        mRoutine = null;
        if (mQueue != null)
        {
            mQueue.Clear();
            mQueue = null;
        }
    }
}
