// A real FTP server (the npm package ftp-srv) on 127.0.0.1, for the profile photo tests.
// Usage: node server.js PORT ROOT USER PASSWORD
"use strict";
const fs = require("fs");
const FtpSrv = require("ftp-srv");
const [port, root, user, password] = process.argv.slice(2);
fs.mkdirSync(root, { recursive: true });
const server = new FtpSrv({ url: `ftp://127.0.0.1:${port}`, pasv_url: "127.0.0.1", pasv_min: Number(port) + 1, pasv_max: Number(port) + 20, anonymous: false, log: { info() {}, debug() {}, trace() {}, warn() {}, error: console.error, child() { return this; } } });
server.on("login", ({ username, password: given }, resolve, reject) =>
  username === user && given === password ? resolve({ root }) : reject(new Error("bad login")));
server.listen().then(() => console.log(`ftp server on 127.0.0.1:${port}`));
