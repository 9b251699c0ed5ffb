# Stand-in for the S3 update server (bucket "cyrerio") that UpdateManager reads through the AWS SDK.
"""Serves ROOT/<bucket>/<key> over HTTP on 127.0.0.1, answering S3 GetObject requests (path style /<bucket>/<key>).

Usage: python3 update_server.py ROOT [PORT]   (PORT defaults to $UPDATE_SERVER_PORT, then 0 = any free port)
Prints "PORT <n>" on stdout once it listens. Point the program at it with AWS_ENDPOINT_URL_S3=http://127.0.0.1:<n>.
"""
import email.utils
import hashlib
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import unquote, urlsplit
from xml.sax.saxutils import escape

ROOT = os.path.abspath(sys.argv[1] if len(sys.argv) > 1 else ".")


class Handler(BaseHTTPRequestHandler):
    def _error(self, code, message, resource):
        body = ("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<Error><Code>%s</Code><Message>%s</Message>"
                "<Resource>%s</Resource><RequestId>stub</RequestId></Error>" % (code, message, escape(resource))).encode()
        self.send_response(404)
        self.send_header("Content-Type", "application/xml")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        bucket, _, key = unquote(urlsplit(self.path).path).lstrip("/").partition("/")
        bucket_path = os.path.join(ROOT, bucket)
        file_path = os.path.normpath(os.path.join(bucket_path, key))
        if not bucket or not os.path.isdir(bucket_path):
            return self._error("NoSuchBucket", "The specified bucket does not exist", "/" + bucket)
        if not key or not file_path.startswith(bucket_path + os.sep) or not os.path.isfile(file_path):
            return self._error("NoSuchKey", "The specified key does not exist.", "/%s/%s" % (bucket, key))
        with open(file_path, "rb") as f:
            data = f.read()
        self.send_response(200)
        self.send_header("Content-Type", "application/octet-stream")
        self.send_header("Content-Length", str(len(data)))
        self.send_header("ETag", '"%s"' % hashlib.md5(data).hexdigest())
        self.send_header("Last-Modified", email.utils.formatdate(os.path.getmtime(file_path), usegmt=True))
        self.end_headers()
        self.wfile.write(data)


if __name__ == "__main__":
    port = int(sys.argv[2] if len(sys.argv) > 2 else os.environ.get("UPDATE_SERVER_PORT", "0"))
    server = ThreadingHTTPServer(("127.0.0.1", port), Handler)
    print("PORT %d" % server.server_address[1], flush=True)
    server.serve_forever()
