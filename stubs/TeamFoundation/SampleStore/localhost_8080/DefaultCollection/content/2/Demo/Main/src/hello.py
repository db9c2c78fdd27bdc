import configparser

settings = configparser.ConfigParser()
settings.read("settings.ini")
print(settings["demo"]["greeting"])
