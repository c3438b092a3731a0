#!/usr/bin/env python3
# Stand-in for two XML-RPC servers the program talks to, for running and testing it here:
# the program's maker's server (update check, activation-code check, registration; its URL is
# RemoteProcedureCallURL in the ini file) and the school's score-mail server (pw2016.EmailScore;
# SchoolRemoteProcedureCallURL, which falls back to RemoteProcedureCallURL).
# It never offers an update, recognizes no activation code and refuses every registration; the
# mail method sends no mail, it only answers success and prints what it got.
# Python 3 standard library only. Binds 127.0.0.1 on the port given on the command line and
# answers on any URL path:  python3 stubs/xmlrpc_server.py 8765
# Each call is printed to stdout as one line: the method name and its arguments as JSON.
import json
import sys
from xmlrpc.server import SimpleXMLRPCRequestHandler, SimpleXMLRPCServer


class AnyPathHandler(SimpleXMLRPCRequestHandler):
    # An empty tuple accepts every path, so the ini URL may end in any path.
    rpc_paths = ()


def report(method, *args):
    print(method + " " + json.dumps(args, default=str, sort_keys=True), flush=True)


def check_for_updates(version, platform, activation_codes):
    report("pw2015.CheckForUpdates", version, platform, activation_codes)
    return {
        "errorOccurred": False,
        "errorCode": 0,
        "updateAvailable": False,
        "version": version,
        "latestVersion": version,
        "message": "No update available",
        "informativeText": "Version %s is the latest version (stand-in server)." % version,
    }


def check_obvalor_act_codes(actcodes):
    # The answer maps each recognized code to its product; this stand-in recognizes none.
    report("pw2016.CheckObvalorActCodes", actcodes)
    return {}


def register_obvalor(registration_info):
    report("pw2016.RegisterObvalor", registration_info)
    # errorCode 1 would mean "already registered", which the program takes as success.
    return {
        "errorOccurred": True,
        "errorCode": 99,
        "activationCode": registration_info.get("activationCode", ""),
        "message": "Registration refused",
        "informativeText": "Registration is refused by this stand-in server; nothing was registered.",
    }


def email_score(quiz_infos, student_name, student_email, recipient_email, memo_text,
                mail_street_address, mail_city, mail_state, mail_zip, mail_country):
    report("pw2016.EmailScore", quiz_infos, student_name, student_email, recipient_email,
           memo_text, mail_street_address, mail_city, mail_state, mail_zip, mail_country)
    return {
        "errorOccurred": False,
        "errorCode": 0,
        "message": "Score sent to " + recipient_email,
        "informativeText": "The stand-in server received %d quiz score(s) from %s for %s (no mail is really sent)."
        % (len(quiz_infos), student_name, recipient_email),
    }


def main():
    if len(sys.argv) != 2:
        sys.exit("usage: python3 xmlrpc_server.py PORT")
    server = SimpleXMLRPCServer(("127.0.0.1", int(sys.argv[1])), requestHandler=AnyPathHandler,
                                logRequests=False)
    server.register_function(check_for_updates, "pw2015.CheckForUpdates")
    server.register_function(check_obvalor_act_codes, "pw2016.CheckObvalorActCodes")
    server.register_function(register_obvalor, "pw2016.RegisterObvalor")
    server.register_function(email_score, "pw2016.EmailScore")
    print("xmlrpc stand-in listening on 127.0.0.1:%s" % sys.argv[1], flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
